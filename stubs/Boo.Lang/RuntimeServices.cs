// Stand-in for the Boo language runtime's RuntimeServices.ToBool (no Boo.Lang package is served).
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object value) => value is bool b ? b : value is UnityEngine.Object o ? (bool)o : value != null;
    }
}
