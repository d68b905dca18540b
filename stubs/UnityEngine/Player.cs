// Stand-in for the rest of the Unity engine that the game's scripts call (time, input, screen,
// camera, resources, rendering and audio components, PlayerPrefs, Application, Debug, the Android
// bridge): the Unity engine is not rebuilt here. Nothing is drawn or heard; each call keeps or
// prints what it was given, so the host can show it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 30;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public enum KeyCode { Space, UpArrow, DownArrow, E, I, J, K, L, O, Q, S, U, W }

    public static class Input
    {
        /// <summary>The keys the host holds down.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static float GetAxis(string axisName)
        {
            if (axisName != "Vertical") return 0;
            return GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? -1 : 0;
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>Screen x, y in pixels from the bottom-left and z in units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((2 * p.x / Screen.width - 1) * halfWidth, (2 * p.y / Screen.height - 1) * halfHeight, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public static class Resources
    {
        /// <summary>There is no art: a blank placeholder texture with the asked name.</summary>
        public static Object Load(string path) => new Texture2D { name = path };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }
    }

    public class LineRenderer : Component
    {
        public Material material;
        public bool useWorldSpace;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[0];
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        float playingUntil;
        /// <summary>True until the clip's length has passed since Play.</summary>
        public bool isPlaying => Time.time < playingUntil;
        public void Play()
        {
            playingUntil = Time.time + (clip ? clip.length : 0);
            Console.WriteLine($"[sound] {name}: {(clip ? clip.name : "no clip")} at volume {volume:0.##}");
        }
        public void Stop() => playingUntil = 0;
    }

    /// <summary>Kept in a file, one key and value a line, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; by default PlayerPrefs.txt in the working directory, or GAME_PREFS.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt";
        static string loadedPath;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static Dictionary<string, string> Values()
        {
            if (loadedPath == FilePath) return values;
            loadedPath = FilePath;
            values.Clear();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Values().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum SystemLanguage { Arabic, Chinese, English, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>From LANG: zh is Chinese, ar Arabic, en English, anything else Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("zh") ? SystemLanguage.Chinese : lang.StartsWith("ar") ? SystemLanguage.Arabic
                    : lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>The Android bridge compiles but refuses to run: that branch is for Android only.</summary>
    public class AndroidJavaObject
    {
        protected AndroidJavaObject() => throw new PlatformNotSupportedException("Android only");
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T CallStatic<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
    }
}
