using Xunit;
public class Smoke { [Fact] public void Builds() { Scene.Build(); UnityEngine.Engine.Frame(); } }
