// Stand-in for the studio's Argo cloud-save and leaderboard server. The server's copy of the
// player is the file argo_cloud_user.json in Application.persistentDataPath (a UserV3 as JSON; its
// write time is the cloud save time), and its leaderboards are argo_leaderboards.json there; a
// test writes these files to play the server. The game's data goes in and out through the
// scene's PriraRen.ArgoConfig.AbstractArgoDataHelper.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Normeno.SDK.Argo.Models;
using PriraRen.ArgoConfig;
using UnityEngine;

namespace PriraRen.Skeleton.Argo
{
    /// <summary>
    /// Keeps the player's data in step with the server's copy and gives access to the leaderboards.
    /// </summary>
    public class ArgoManager
    {
        private const string c_cloudUserFileName = "argo_cloud_user.json";
        private const string c_leaderboardsFileName = "argo_leaderboards.json";
        private const string c_lastUploadTimeKey = "ArgoManager_LastLocalDataSavedToArgoTime";

        private static ArgoManager s_instance;
        private static readonly List<Action> s_onUserSyncRequiredCallbacks = new List<Action>();

        /// <summary>
        /// The one Argo manager, made on first use.
        /// </summary>
        public static ArgoManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ArgoManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// The server's copy of the player as of the last sync; null before one.
        /// </summary>
        public UserV3 CloudUser { get; private set; }

        /// <summary>
        /// When this device last saved its data to the server (local time); DateTime.MinValue if
        /// never.
        /// </summary>
        public DateTime LastLocalDataSavedToArgoTime
        {
            get
            {
                if (!PlayerPrefs.HasKey(c_lastUploadTimeKey))
                {
                    return DateTime.MinValue;
                }

                return DateTime.Parse(PlayerPrefs.GetString(c_lastUploadTimeKey), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
        }

        /// <summary>
        /// When the server's copy was last saved (local time); DateTime.MinValue if there is none.
        /// </summary>
        public DateTime LastCloudDataSaveTime
        {
            get
            {
                string path = CloudUserPath;
                return File.Exists(path) ? File.GetLastWriteTime(path) : DateTime.MinValue;
            }
        }

        /// <summary>
        /// The file that stands in for the server's leaderboards.
        /// </summary>
        internal static string LeaderboardsPath
        {
            get { return Path.Combine(Application.persistentDataPath, c_leaderboardsFileName); }
        }

        private static string CloudUserPath
        {
            get { return Path.Combine(Application.persistentDataPath, c_cloudUserFileName); }
        }

        /// <summary>
        /// Adds a_callback to those called when the server's copy and the device's data differ.
        /// </summary>
        public static void RegisterOnUserSyncRequiredCallback(Action a_callback)
        {
            s_onUserSyncRequiredCallbacks.Add(a_callback);
        }

        /// <summary>
        /// Whether the leaderboard server can be reached.
        /// </summary>
        public bool LeaderboardsAccessible()
        {
            return File.Exists(LeaderboardsPath);
        }

        /// <summary>
        /// Compares the server's copy with the device's data. With no server copy the device's data
        /// is saved to the server; when the two differ, the sync-required callbacks are called and
        /// the player resolves the conflict (ResolveConflictToLocal or ResolveConflictToCloud).
        /// </summary>
        public void SyncUser()
        {
            string path = CloudUserPath;

            if (!File.Exists(path))
            {
                ResolveConflictToLocal();
                return;
            }

            string cloudJson = File.ReadAllText(path);
            CloudUser = JsonUtility.FromJson<UserV3>(cloudJson);

            // Both sides go through the same serializer, so only the saved data is compared.
            string deviceJson = JsonUtility.ToJson(JsonUtility.FromJson<UserV3>(JsonUtility.ToJson(LoadLocalUser())));
            if (JsonUtility.ToJson(CloudUser) != deviceJson)
            {
                Debug.Log("ArgoManager - the server's copy differs from the device's data");
                foreach (Action callback in s_onUserSyncRequiredCallbacks.ToArray())
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Keeps the device's data: saves it to the server.
        /// </summary>
        public void ResolveConflictToLocal()
        {
            UserV3 localUser = LoadLocalUser();
            File.WriteAllText(CloudUserPath, JsonUtility.ToJson(localUser));
            CloudUser = localUser;
            PlayerPrefs.SetString(c_lastUploadTimeKey, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
            Debug.Log("ArgoManager - device data saved to the server");
        }

        /// <summary>
        /// Keeps the server's copy: hands it to the game, which replaces the device's data.
        /// </summary>
        public void ResolveConflictToCloud()
        {
            // A server copy without game data is kept as a new player's data.
            if (CloudUser.gameData == null)
            {
                CloudUser.gameData = new GameData { UserItemsData = new UserItemsData(), GamePlayerData = new GamePlayerData() };
            }

            UnityEngine.Object.FindObjectOfType<AbstractArgoDataHelper>().SetDataFromCloud(CloudUser);
            Debug.Log("ArgoManager - server data loaded onto the device");
        }

        private static UserV3 LoadLocalUser()
        {
            UserV3 localUser = new UserV3();
            UnityEngine.Object.FindObjectOfType<AbstractArgoDataHelper>().LoadLocalDataIntoUserObject(localUser);
            return localUser;
        }
    }
}
