/*
 * Loads an AssetBundleConfigFile from one of three sources and reports it through OnLoadComplete.
 * The first source is a JSON file cached under the persistent data path. The second is a text file
 * in the streaming-assets bundle folder, fetched with WWW and polled each frame in Update. The
 * third is the "asset_bundle_config" remote config value. Every load ends in DownloadComplete,
 * which clears the polling flag and raises the event. The cached and remote loads finish before
 * returning, so listeners must subscribe before calling them. CacheRemoteConfig and
 * CacheRemoteConfigUrl write the files that the LoadCached methods read back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using AssetBundleManagement.ConfigData;
using PriraRen.Skeleton.Analytics.Managers;

[ExecuteInEditMode]
public class AssetBundleConfigFileUtility : MonoBehaviour
{
    public event Action<AssetBundleConfigFile> OnLoadComplete;
    
    private string m_assetBundleDataPath;
    private const string c_fileName = "firebaseJson.txt";
    private const string c_bundleConfigFilename = "AssetBundleConfig.gc";
    private const string c_bundleConfigUrlFilename = "AssetBundleConfigUrl.gc";

    /// <summary>
    /// Static, so every instance shares one lookup key, with an empty string as its default.
    /// </summary>
    private static RemoteConfigValueManager.RemoteConfigValue m_remoteConfigValue =
        new RemoteConfigValueManager.RemoteConfigValue("asset_bundle_config", string.Empty);

    private WWW m_www;
    private bool m_isDownloadActive = false;
    
    private void Awake()
    {
        m_assetBundleDataPath =
            Path.Combine(Application.dataPath, "Editor/AssetBundleData/FireBase/");
    }
    

    public void CacheRemoteConfig(AssetBundleConfigFile a_assetBundleConfigFile)
    {
        var path = Path.Combine(Application.persistentDataPath, c_bundleConfigFilename);
        
        // Stored as JsonUtility JSON, the same format LoadCachedRemoteConfig parses back.
        File.WriteAllText(path, JsonUtility.ToJson(a_assetBundleConfigFile));
        
    }

    public void CacheRemoteConfigUrl(string a_url)
    {
        
        var path = Path.Combine(Application.persistentDataPath, c_bundleConfigUrlFilename);
        
        File.WriteAllText(path, a_url);
        
    }
    
    public void LoadCachedRemoteConfig()
    {
        var path = Path.Combine(Application.persistentDataPath, c_bundleConfigFilename);
        FixLoadPath(ref path);
        
        using UnityWebRequest www = UnityWebRequest.Get(path);
        
        www.SendWebRequest();

        while (!www.isDone);
        
        // A missing or unreadable cache file still raises the event, with an empty config.
        if (www.isNetworkError || www.isHttpError) {
            Debug.LogWarning(string.Format("Network error: {0}", www.error));  
            DownloadComplete(new AssetBundleConfigFile());
            return;
        }
        
        // Falls back to an empty config whenever parsing yields null.
        var data = JsonUtility.FromJson<AssetBundleConfigFile>(www.downloadHandler.text) ?? new AssetBundleConfigFile();
       
        DownloadComplete(data);
    }
    
    public string LoadCachedRemoteConfigUrl()
    {
        var path = Path.Combine(Application.persistentDataPath, c_bundleConfigUrlFilename);
        FixLoadPath(ref path);
        
        using UnityWebRequest www = UnityWebRequest.Get(path);
        
        www.SendWebRequest();

        while (!www.isDone);
        
        if (www.isNetworkError || www.isHttpError) {
            Debug.LogError(string.Format("Network error: {0}", www.error));
            // Callers must treat an empty string as "no cached URL".
            return string.Empty;
        }
       
        return www.downloadHandler.text;
    }

    public void LoadLocalConfig()
    {
        var path = Path.Combine(AssetBundleGroupConfig.AssetBundleLoadPath, c_fileName);
        
        m_www = new WWW(path);
        
        // Arms Update to poll m_www each frame until DownloadComplete clears the flag.
        m_isDownloadActive = true;
    }
    
    public void LoadRemoteConfig()
    {
        var value = string.Empty;
        // If the lookup fails, value keeps its empty default.
        RemoteConfigManager.Instance.TryGetConfigValue(m_remoteConfigValue, ref value);
        
        var data = JsonUtility.FromJson<AssetBundleConfigFile>(value) ?? new AssetBundleConfigFile();
        
        DownloadComplete(data);
    }

    private void Update()
    {
        if (!m_isDownloadActive)
        {
            return;
        }
        
        // DownloadComplete clears m_isDownloadActive, so this branch reports at most once per
        // LoadLocalConfig.
        if (m_www.isDone)
        {
        
            var data = JsonUtility.FromJson<AssetBundleConfigFile>(m_www.text) ?? new AssetBundleConfigFile();

            DownloadComplete(data);
        }
        
        // The error is only logged; listeners are not given the error text.
        if (m_www.error != null)
        {
            Debug.LogError("AssetBundleConfigFileUtility download ERROR");
        }
    }
    
    private void DownloadComplete(AssetBundleConfigFile a_assetBundleConfigFile)
    {
        m_isDownloadActive = false;
        
        // With no subscribers the result is dropped without error.
        OnLoadComplete?.Invoke(a_assetBundleConfigFile);
    }
    
    private void FixLoadPath(ref string a_path)
    {
        a_path = "file://" + a_path;
    }
}
