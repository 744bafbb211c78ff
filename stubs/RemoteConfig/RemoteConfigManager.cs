// Stand-in for the studio's remote config wrapper over the remote config SDK. Every lookup
// fetches the config from the stand-in server (the file remote_config.json in
// Application.persistentDataPath, see FirebaseRemoteConfig); a missing file
// means no values, and the caller keeps its default.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.RemoteConfig;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Managers
{
    /// <summary>
    /// Reads values from remote config.
    /// </summary>
    public class RemoteConfigManager
    {
        /// <summary>
        /// Where the values in use come from.
        /// </summary>
        public enum ConfigState
        {
            /// <summary>Nothing has been fetched yet.</summary>
            NOT_FETCHED,
            /// <summary>The last fetch gave no values: the game's defaults are in use.</summary>
            DEFAULTS,
            /// <summary>The last fetch gave values from the server.</summary>
            FETCHED,
        }

        private static RemoteConfigManager s_instance;

        private List<KeyValuePair<string, string>> m_values;
        private ConfigState m_configState = ConfigState.NOT_FETCHED;

        /// <summary>
        /// The one remote config manager, made on first use.
        /// </summary>
        public static RemoteConfigManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new RemoteConfigManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Sets a_result to the server's number for a_value's key and returns true; leaves a_result
        /// as it is and returns false when the server has no number under that key.
        /// </summary>
        public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_value, ref double a_result)
        {
            string text;
            double number = 0;
            bool found = TryGetText(a_value, out text)
                && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

            if (found)
            {
                a_result = number;
            }

            LogDebugLookup(a_value, found, a_result.ToString(CultureInfo.InvariantCulture));
            return found;
        }

        /// <summary>
        /// Sets a_result to the server's text for a_value's key and returns true; leaves a_result as
        /// it is and returns false when the server has no value under that key.
        /// </summary>
        public bool TryGetConfigValue(RemoteConfigValueManager.RemoteConfigValue a_value, ref string a_result)
        {
            string text;
            bool found = TryGetText(a_value, out text);

            if (found)
            {
                a_result = text;
            }

            LogDebugLookup(a_value, found, a_result);
            return found;
        }

        /// <summary>
        /// How the last fetch ended ("Pending" before the first).
        /// </summary>
        public string GetLastFetchStatus()
        {
            return FirebaseRemoteConfig.Info.LastFetchStatus.ToString();
        }

        /// <summary>
        /// Where the values in use come from, as of the last fetch.
        /// </summary>
        public ConfigState GetConfigState()
        {
            return m_configState;
        }

        /// <summary>
        /// The keys the server has values for, in the server's order.
        /// </summary>
        public IEnumerable<string> GetConfigKeys()
        {
            Fetch();
            return m_values.Select(a_entry => a_entry.Key).ToList();
        }

        private bool TryGetText(RemoteConfigValueManager.RemoteConfigValue a_value, out string a_text)
        {
            Fetch();

            foreach (KeyValuePair<string, string> entry in m_values)
            {
                if (entry.Key == a_value.Key)
                {
                    a_text = entry.Value;
                    return true;
                }
            }

            a_text = null;
            return false;
        }

        private void Fetch()
        {
            m_values = FirebaseRemoteConfig.Fetch() ?? new List<KeyValuePair<string, string>>();
            m_configState = m_values.Count > 0 ? ConfigState.FETCHED : ConfigState.DEFAULTS;
        }

        private static void LogDebugLookup(RemoteConfigValueManager.RemoteConfigValue a_value, bool a_found, string a_result)
        {
            if (a_value is RemoteConfigValueManager.RemoteConfigValueDebug)
            {
                Debug.Log("RemoteConfig - " + a_value.Key + (a_found ? " = " : " has no value, keeps ") + a_result);
            }
        }
    }
}
