// Stand-in for the Unity player's frame loop: the Unity engine is not rebuilt here. The host
// builds a scene, then calls Frame() once a frame; each frame runs every pending Start, then
// Update, then the coroutines, then OnGUI, as Unity does, with a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wakeAt; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<Type, object> singles = new Dictionary<Type, object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Destroys every object and clears time, input, the GUI and the services.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToArray()) if (o) o.DestroyNow();
            routines.Clear(); doomed.Clear(); Errors.Clear(); later.Clear(); singles.Clear();
            FrameCount = 0; QuitRequested = false;
            Time.time = 0;
            Application.targetFrameRate = -1;
            Input.held.Clear();
            GUI.Clear();
        }

        /// <summary>One object a type for the outside services, new after every Reset.</summary>
        internal static T Single<T>() where T : new()
        {
            if (!singles.TryGetValue(typeof(T), out var o)) singles[typeof(T)] = o = new T();
            return (T)o;
        }

        internal static void Later(Action action) => later.Add(action);
        internal static void DestroyLater(Object obj, float at) => doomed.Add(new KeyValuePair<Object, float>(obj, at));

        public static void Frame()
        {
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            if (FrameCount++ > 0) Time.time += Time.deltaTime;

            var actions = later.ToArray(); later.Clear();
            foreach (var a in actions) a();
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); Object.Destroy(d.Key); }

            // Behaviours added during this frame wait for the next one, as in Unity.
            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in behaviours)
                if (mb.started && Live(mb)) Call(mb, "Update");
            foreach (var r in routines.ToArray())
                if (!Live(r.owner)) routines.Remove(r);
                else if (r.frame < FrameCount && Time.time >= r.wakeAt) { routines.Remove(r); Resume(r); }

            GUI.Begin();
            foreach (var mb in behaviours)
                if (mb.started && Live(mb)) Call(mb, "OnGUI");
            GUI.End();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var o in objects)
                foreach (var c in o.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static bool Live(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.frame = FrameCount;
            routines.Add(r);
        }

        /// <summary>Calls a message method by name, whatever its access, with or without its argument.</summary>
        internal static void Call(MonoBehaviour mb, string method, object arg = null)
        {
            var key = (mb.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Errors.Add(e.InnerException);
                Console.WriteLine("[exception] " + mb.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }

        /// <summary>Sends a physics message (OnTriggerEnter, OnTriggerExit, OnCollisionEnter) to an active object's behaviours.</summary>
        public static void Send(GameObject target, string method, object arg)
        {
            if (!target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled) Call(mb, method, arg);
        }
    }
}
