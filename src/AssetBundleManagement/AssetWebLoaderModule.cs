/*
 * Downloads one asset bundle in a coroutine on this component. LoadBundle stores the caller's
 * callbacks in fields and starts DownloadBundle. DownloadBundle requests the bundle with its hash
 * and crc. On success it hands the bundle to the ready callback, then records its name, hash and
 * crc in AssetBundleLoadedConfig and raises completion with true. Failures go only to the error
 * callback. Because the callbacks live in shared fields, a second LoadBundle before the first
 * finishes replaces the handlers that both running downloads will call.
 */
using System;
using System.Collections;
using System.IO;
using AssetBundleManagement.ConfigData;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace AssetBundleManagement
{
    public class AssetWebLoaderModule : MonoBehaviour
    {
        /// <summary>
        /// Set per LoadBundle call; the other handler fields below work the same way.
        /// </summary>
        private event Action<bool> m_completeHandler;

        private event Action<string, string> m_downloadErrorHandler;

        private event Action<float, string> m_downloadProgressHandler;

        private event Action<AssetBundle, AssetLoadType> m_bundleReadyHandler;
        
        public void LoadBundle(
            string a_path, string a_bundleName, string a_fileHash, uint a_crc,  Action<AssetBundle, AssetLoadType> a_bundleReady, Action<bool> a_completeEvent = null,
            Action<string, string> a_downloadErrorEvent = null, Action<float, string> a_downloadProgress = null, AssetLoadType a_assetLoadType = AssetLoadType.REMOTE)
        {
            // Plain assignment replaces any handlers from an earlier call rather than adding to
            // them.
            m_completeHandler = a_completeEvent;
            m_downloadErrorHandler = a_downloadErrorEvent;
            m_downloadProgressHandler = a_downloadProgress;
            m_bundleReadyHandler = a_bundleReady;
            
            StartCoroutine(DownloadBundle(a_path, a_bundleName, a_fileHash, a_crc, a_assetLoadType));
        }
            
        private IEnumerator DownloadBundle(string a_path, string a_bundleName, string a_fileHash, uint a_crc, AssetLoadType a_assetLoadType)
        {

            var pathFilename = Path.Combine(a_path, a_bundleName);
            
            Debug.Log("Try to load pathFilename: " + pathFilename + " filehash: " + a_fileHash + " crc: " + a_crc + " assetLoadType : " + a_assetLoadType);
            
            // Hash128.Parse turns the hex hash string into the cache key Unity uses for this
            // bundle, and the crc is checked against the downloaded content.
            using (UnityWebRequest unityWebRequest = UnityWebRequestAssetBundle.GetAssetBundle(pathFilename, Hash128.Parse(a_fileHash), a_crc))
            {
                // Progress is reported only once, before the request is sent, so it does not
                // follow the transfer.
                if (m_downloadProgressHandler != null)
                {
                    m_downloadProgressHandler(unityWebRequest.downloadProgress, a_bundleName);
                }

                yield return unityWebRequest.SendWebRequest();

                // Without an error handler, failures are neither logged nor reported, and no
                // completion is raised.
                if (unityWebRequest.isNetworkError || unityWebRequest.isHttpError)
                {
                    if (m_downloadErrorHandler != null)
                    {
                        Debug.LogError("downloadErrorHandler: " + unityWebRequest.error + " bundleName: " + a_bundleName);
                        m_downloadErrorHandler(unityWebRequest.error, a_bundleName);
                    }
                }
                else
                {
                    AssetBundle downloadedBundle = DownloadHandlerAssetBundle.GetContent(unityWebRequest);

                    if (downloadedBundle == null)
                    {
                        if (m_downloadErrorHandler != null)
                        {
                            Debug.LogError("downloadErrorHandler: null bundle");
                            m_downloadErrorHandler("null bundle", a_bundleName);
                        }

                        // Ends the coroutine without calling the ready or complete handlers.
                        yield break;
                    }

                    if (m_bundleReadyHandler != null)
                    {
                        Debug.Log("bundleReadyHandler downloadedBundle : " + downloadedBundle + $" assetLoadType: {a_assetLoadType}");
                        m_bundleReadyHandler(downloadedBundle, a_assetLoadType);
                    }

                    if (m_completeHandler != null)
                    {
                        Debug.Log("completeHandler bundleName: " + a_bundleName + " fileHash: " + a_fileHash + " crc: " + a_crc);
                        // The bundle is recorded as loaded only when a complete handler was
                        // supplied.
                        AssetBundleLoadedConfig.AddNewLoadedConfig(new AssetBundleConfig()
                        {
                            Name = a_bundleName, Hash = a_fileHash, Crc = a_crc
                        });
                        // True is the only value passed to the complete handler here.
                        m_completeHandler(true);
                    }
                }
            }
            
        }
        
    }
}
