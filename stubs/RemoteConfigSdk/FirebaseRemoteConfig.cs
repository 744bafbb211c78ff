// Stand-in for the remote config SDK. The server is the file remote_config.json in
// Application.persistentDataPath (a flat JSON object key -> value; a test writes it to play the
// server). A fetch reads that file: Success and the time it was read, or Failure when the file is
// missing or unreadable.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// The remote config service.
    /// </summary>
    public static class FirebaseRemoteConfig
    {
        private const string c_serverFileName = "remote_config.json";

        private static ConfigInfo s_info = new ConfigInfo(LastFetchStatus.Pending, null);

        /// <summary>
        /// Status and time of the last fetch.
        /// </summary>
        public static ConfigInfo Info
        {
            get { return s_info; }
        }

        /// <summary>
        /// Fetches the config from the server: the values by key (in the server's order), or
        /// null when the fetch failed.
        /// </summary>
        internal static List<KeyValuePair<string, string>> Fetch()
        {
            string path = Path.Combine(Application.persistentDataPath, c_serverFileName);

            try
            {
                JObject config = JObject.Parse(File.ReadAllText(path));
                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();

                foreach (JProperty property in config.Properties())
                {
                    string value = property.Value.Type == JTokenType.String
                        ? (string)property.Value
                        : property.Value.ToString(Formatting.None);
                    values.Add(new KeyValuePair<string, string>(property.Name, value));
                }

                s_info = new ConfigInfo(LastFetchStatus.Success, DateTime.UtcNow);
                return values;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                s_info = new ConfigInfo(LastFetchStatus.Failure, null);
                return null;
            }
        }
    }
}
