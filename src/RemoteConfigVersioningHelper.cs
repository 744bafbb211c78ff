/*
 * Decides whether Firebase remote config may be used, keeping its state in PlayerPrefs and static
 * fields. The first call detects a first run and loads or creates the stored last-update time. It
 * then compares the saved app version with the current one. A first run or a new version turns
 * remote config off, persists that, and invokes the caller's callback. While the flag is off, each
 * call checks whether Firebase's last successful fetch is later than the stored update time, and
 * turns it on if so. After an install or update, remote config therefore stays off until a fetch
 * newer than that launch succeeds.
 */
using System;
using System.Globalization;
using Firebase.RemoteConfig;
using UnityEngine;

public class RemoteConfigVersioningHelper
{
    /// <summary>
    /// A first run is detected by the update-time key being absent.
    /// </summary>
    private static bool s_firstLoad = false;

    private const string c_lastVersionSaveKey = "AssetBundleVersioningHelper_AppLastVersion";
    private const string c_lastUpdateDateTimeSaveKey = "AssetBundleVersioningHelper_AppLastUpdateDateTime";
    private const string c_canUseRemoteConfigSaveKey = "AssetBundleVersioningHelper_CanUseRemoteConfig";
    private static DateTime s_lastUpdateDateTime;
    private static bool s_canUseRemoteConfig;
    private static bool s_init;

    public static bool CanUseRemoteConfig(Action a_onNewAppVersion)
    {
        if (!s_init)
        {
            // Must be set before the two calls below, since both branch on it.
            s_firstLoad = !PlayerPrefs.HasKey(c_lastUpdateDateTimeSaveKey);
            Debug.Log("AssetBundleVersioningHelper - s_firstLoad =" + s_firstLoad);
            LoadLastAppUpdateTime();
            // The callback is used only on this first call, and it must not be null when the
            // version changed, since VersionUpdated invokes it unchecked.
            CheckForAppUpdate(a_onNewAppVersion);
            s_init = true;
        }

        // Once true, the flag is not rechecked for the rest of the process.
        if (!s_canUseRemoteConfig)
        {
            CheckForUpdatedFireBaseConfig();
        }

        Debug.Log("Can use Remote Config = " + s_canUseRemoteConfig);
        return s_canUseRemoteConfig;
    }

    private static void LoadLastAppUpdateTime()
    {
        Debug.Log($"AssetBundleVersioningHelper - run LoadLastAppUpdateTime");
        
        if (s_firstLoad)
        {
            s_lastUpdateDateTime = GetAppStartTime();
            
            // Invariant culture lets the string parse back the same way whatever the device
            // locale.
            PlayerPrefs.SetString(c_lastUpdateDateTimeSaveKey, s_lastUpdateDateTime.ToString(CultureInfo.InvariantCulture));
            Debug.Log($"AssetBundleVersioningHelper - LoadLastAppUpdateTime - last update created");
        }
        else
        {
            var lastUpdateTimeString = PlayerPrefs.GetString(c_lastUpdateDateTimeSaveKey);

            if (DateTime.TryParse(lastUpdateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out s_lastUpdateDateTime))
            {
                Debug.Log($"AssetBundleVersioningHelper - LoadLastAppUpdateTime - last update exist");
            }
            else
            {
                // On failure, TryParse leaves DateTime.MinValue, so any later fetch time counts as
                // newer.
                Debug.LogError($"AssetBundleVersioningHelper - Unable to parse datetime correctly with value - " + lastUpdateTimeString);
            }
        }
    }

    private static DateTime GetAppStartTime()
    {
        // The launch moment: at 30 seconds of runtime this is now minus 30 seconds.
        return DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);
    }

    private static void CheckForAppUpdate(Action a_onNewAppVersion)
    {
        Debug.Log($"AssetBundleVersioningHelper - run CheckForAppUpdate");
        
        if (s_firstLoad)
        {
            VersionUpdated(a_onNewAppVersion);
            Debug.Log($"AssetBundleVersioningHelper - CheckForAppUpdate - first load");
        }
        else
        {
            string lastSavedAppVersion = PlayerPrefs.GetString(c_lastVersionSaveKey);

            if (lastSavedAppVersion == Application.version)
            {
                // VersionUpdated writes the version and then this flag together, so a matching
                // version means the flag was stored as "True" or "False", which bool.Parse
                // accepts.
                s_canUseRemoteConfig = bool.Parse(PlayerPrefs.GetString(c_canUseRemoteConfigSaveKey));
                Debug.Log($"AssetBundleVersioningHelper - CheckForAppUpdate - matching version");
            }
            else
            {
                VersionUpdated(a_onNewAppVersion);
                // The update time moves to this launch, so only fetches after this start can
                // re-enable remote config.
                s_lastUpdateDateTime = GetAppStartTime();
                PlayerPrefs.SetString(c_lastUpdateDateTimeSaveKey, s_lastUpdateDateTime.ToString(CultureInfo.InvariantCulture));
                Debug.Log($"AssetBundleVersioningHelper - CheckForAppUpdate - non matching version");
            }
        }
    }

    private static void VersionUpdated(Action a_onNewAppVersion)
    {
        PlayerPrefs.SetString(c_lastVersionSaveKey, Application.version);
        // Remote config stays off until CheckForUpdatedFireBaseConfig sees a newer fetch.
        SetCanUseRemoteConfig(false);

        a_onNewAppVersion();
    }

    private static void CheckForUpdatedFireBaseConfig()
    {
        Debug.Log($"AssetBundleVersioningHelper - run CheckForUpdatedFireBaseConfig");
        
        var configInfo = FirebaseRemoteConfig.Info;
        
        // Only a successful last fetch can enable remote config.
        if (configInfo.LastFetchStatus == LastFetchStatus.Success)
        {
            DateTime firebaseFetchTime;

            // fetch time will throw if it does not exist yet, meaning a failed first configuration download
            // in this case, give up for now and try again next time configuration data is requested
            try
            {
                firebaseFetchTime = configInfo.FetchTime;
            }
            catch (Exception)
            {
                Debug.Log($"AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - no saved fetch time");
                return;
            }
 
            Debug.Log($"AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - last update time = " + s_lastUpdateDateTime + " - fetchtime = " + firebaseFetchTime);
            
            // The fetch must be strictly later than the last update time; an equal time leaves
            // remote config off.
            if (DateTime.Compare(firebaseFetchTime, s_lastUpdateDateTime) > 0)
            {
                SetCanUseRemoteConfig(true);
                Debug.Log($"AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - set firebase use enabled");
            }
        }
    }
    
    private static void SetCanUseRemoteConfig(bool a_canUse)
    {
        Debug.Log($"AssetBundleVersioningHelper - run SetCanUseRemoteConfig - a_canUse = " + a_canUse);
        // Stored as bool.ToString text, which the bool.Parse in CheckForAppUpdate reads back.
        PlayerPrefs.SetString(c_canUseRemoteConfigSaveKey, a_canUse.ToString());
        s_canUseRemoteConfig = a_canUse;
    }
}
