// Stand-in for the Google game-services plug-in: sign-in (GoogleGame) is not rebuilt, analytics
// (FirebaseAnalytic) prints each call, and remote config (FirebaseService) reads a local file of
// key=value lines whose path is GAME_REMOTE_CONFIG (default remote-config.txt in the working
// directory).
using System;
using System.Collections.Generic;
using System.IO;

namespace google.service.game
{
    public class GoogleGame
    {
        public static GoogleGame Instance() => UnityEngine.Engine.Single<GoogleGame>();
    }

    public class FirebaseAnalytic
    {
        public static FirebaseAnalytic Instance() => UnityEngine.Engine.Single<FirebaseAnalytic>();
        public void logEvent(string eventName, string paramsJson) => Console.WriteLine("[analytics] " + eventName + " " + paramsJson);
        public void setUserProperty(string name, string value) => Console.WriteLine("[analytics] property " + name + "=" + value);
    }

    public class FirebaseService
    {
        public delegate void FirebaseEventHandler(int result, string eventName, string msg);
        public event FirebaseEventHandler eventHandler;

        public static string ConfigPath = Environment.GetEnvironmentVariable("GAME_REMOTE_CONFIG") ?? "remote-config.txt";
        readonly Dictionary<string, string> config = new Dictionary<string, string>();

        public static FirebaseService Instance() => UnityEngine.Engine.Single<FirebaseService>();

        /// <summary>Answers on a later frame, as the service does over the network.</summary>
        public void loadConfig() => UnityEngine.Engine.Later(() =>
        {
            if (!File.Exists(ConfigPath)) { eventHandler?.Invoke(1, "onConfigLoadFail", ConfigPath + " not found"); return; }
            foreach (var line in File.ReadAllLines(ConfigPath))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) config[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            eventHandler?.Invoke(0, "onConfigLoadSuccess", ConfigPath);
        });

        public string getStringFromConfig(string key) => config.TryGetValue(key, out var v) ? v : string.Empty;
    }
}
