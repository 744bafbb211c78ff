// Stand-in for the studio's app settings: the global settings read from the shipped file
// Data/app_settings.json the first time they are asked for.
using System;
using System.IO;
using UnityEngine;

namespace PriraRen.Skeleton
{
    /// <summary>
    /// Gives the app's global settings.
    /// </summary>
    public static class AppConfigManager
    {
        private const string c_settingsFileName = "app_settings.json";

        private static GlobalAppSettings s_globalAppSettings;

        /// <summary>
        /// The ad SDK's settings.
        /// </summary>
        [Serializable]
        public class FyberSettings
        {
            /// <summary>
            /// The app's id with the ad SDK on Android.
            /// </summary>
            public string m_androidFyberAppID;
        }

        /// <summary>
        /// The app's global settings.
        /// </summary>
        [Serializable]
        public class GlobalAppSettings
        {
            /// <summary>
            /// The ad SDK's settings.
            /// </summary>
            public FyberSettings fyber;
        }

        /// <summary>
        /// The global settings, read from the shipped settings file on first use.
        /// </summary>
        public static GlobalAppSettings GlobalAppSettingsInstance
        {
            get
            {
                if (s_globalAppSettings == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Data", c_settingsFileName);
                    s_globalAppSettings = JsonUtility.FromJson<GlobalAppSettings>(File.ReadAllText(path));
                }

                return s_globalAppSettings;
            }
        }
    }
}
