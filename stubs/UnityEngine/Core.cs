// Stand-in for Unity's static services: Debug (console), Time (advanced by EngineLoop), Random,
// Application (paths from the environment), PlayerPrefs (a JSON file in persistentDataPath) and
// NetworkReachability.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Logging to the console.
    /// </summary>
    public static class Debug
    {
        /// <summary>Writes a message.</summary>
        public static void Log(object a_message)
        {
            Console.WriteLine(a_message);
        }

        /// <summary>Writes a warning.</summary>
        public static void LogWarning(object a_message)
        {
            Console.WriteLine("Warning: " + a_message);
        }

        /// <summary>Writes an error.</summary>
        public static void LogError(object a_message)
        {
            Console.WriteLine("Error: " + a_message);
        }
    }

    /// <summary>
    /// Frame time, advanced by EngineLoop.AdvanceFrame.
    /// </summary>
    public static class Time
    {
        internal static float s_deltaTime;
        internal static double s_time;
        internal static double s_realtimeSinceStartup;

        /// <summary>Length of the current frame in seconds.</summary>
        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        /// <summary>The physics step (Unity's default 0.02 s).</summary>
        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        /// <summary>Game time since the start, in seconds.</summary>
        public static float time
        {
            get { return (float)s_time; }
        }

        /// <summary>Time since the start in seconds, the sum of the frames run.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_realtimeSinceStartup; }
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        /// <summary>Seeds the generator.</summary>
        public static void InitState(int a_seed)
        {
            s_random = new System.Random(a_seed);
        }

        /// <summary>An int in [a_min, a_max) (a_min when the range is empty).</summary>
        public static int Range(int a_min, int a_max)
        {
            return a_max <= a_min ? a_min : s_random.Next(a_min, a_max);
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value
        {
            get { return (float)s_random.NextDouble(); }
        }
    }

    /// <summary>
    /// Connection types.
    /// </summary>
    public enum NetworkReachability
    {
        /// <summary>Mobile data.</summary>
        ReachableViaCarrierDataNetwork = 1,
        /// <summary>WiFi or cable.</summary>
        ReachableViaLocalAreaNetwork = 2
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        /// <summary>Environment variable naming the persistent data folder.</summary>
        private const string c_persistentPathVariable = "PROGRAM_PERSISTENT_DATA_PATH";
        /// <summary>Environment variable holding the application version.</summary>
        private const string c_versionVariable = "PROGRAM_APP_VERSION";

        internal static bool s_quitRequested;

        /// <summary>Always true in the player.</summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// The folder in PROGRAM_PERSISTENT_DATA_PATH (created if missing), or a fixed folder under the
        /// system temp folder when unset.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(c_persistentPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "ProgramPersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The StreamingAssets folder beside the build.</summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>The build's folder.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        /// <summary>PROGRAM_APP_VERSION, "1.0.0" when unset.</summary>
        public static string version
        {
            get
            {
                string version = Environment.GetEnvironmentVariable(c_versionVariable);
                return string.IsNullOrEmpty(version) ? "1.0.0" : version;
            }
        }

        /// <summary>The requested frame rate.</summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Raised when Quit is asked.</summary>
        public static event Action quitting;

        /// <summary>Records that the application was asked to quit and raises quitting.</summary>
        public static void Quit()
        {
            s_quitRequested = true;
            Debug.Log("Application.Quit requested");
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Saved preferences, kept in PlayerPrefs.json in persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string c_fileName = "PlayerPrefs.json";
        private static Dictionary<string, string> s_values;
        private static string s_loadedPath;

        /// <summary>True when the key has a value.</summary>
        public static bool HasKey(string a_key)
        {
            return Values().ContainsKey(a_key);
        }

        /// <summary>The key's string, or "" when absent.</summary>
        public static string GetString(string a_key)
        {
            return Values().TryGetValue(a_key, out string value) ? value : string.Empty;
        }

        /// <summary>Stores a string (written to the file at once).</summary>
        public static void SetString(string a_key, string a_value)
        {
            Values()[a_key] = a_value;
            File.WriteAllText(s_loadedPath, JsonConvert.SerializeObject(s_values, Formatting.Indented));
        }

        internal static void ClearCache()
        {
            s_values = null;
            s_loadedPath = null;
        }

        private static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, c_fileName);
            if (s_values == null || s_loadedPath != path)
            {
                s_loadedPath = path;
                s_values = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
            }
            return s_values;
        }
    }
}
