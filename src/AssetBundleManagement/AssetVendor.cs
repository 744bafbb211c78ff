using System.Collections.Generic;
using UnityEngine;

namespace AssetBundleManagement
{
    /// <summary>
    /// Serves assets by name from the asset bundles loaded so far. A loaded bundle reaches it
    /// through AddAssetBundle, whose signature is that of AssetWebLoaderModule.LoadBundle's
    /// bundle-ready callback, so the vendor's method can be passed as that callback.
    /// </summary>
    public class AssetVendor
    {
        private List<AssetBundle> m_loadedBundles = new List<AssetBundle>();

        /// <summary>
        /// Adds a loaded bundle to those served from; a_assetLoadType (where it came from) does not
        /// change how it is served.
        /// </summary>
        public void AddAssetBundle(AssetBundle a_assetBundle, AssetLoadType a_assetLoadType)
        {
            m_loadedBundles.Add(a_assetBundle);
        }

        /// <summary>
        /// The asset named a_assetName of type T from the most recently loaded bundle that holds
        /// it, or null when no loaded bundle does.
        /// </summary>
        public T Get<T>(string a_assetName) where T : Object
        {
            for (int i = m_loadedBundles.Count - 1; i >= 0; i--)
            {
                if (m_loadedBundles[i].Contains(a_assetName))
                {
                    T asset = m_loadedBundles[i].LoadAsset<T>(a_assetName);
                    if (asset != null)
                    {
                        return asset;
                    }
                }
            }

            return null;
        }
    }
}
