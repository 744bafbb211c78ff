using System.Collections.Generic;
using AssetBundleManagement.ConfigData;

namespace AssetBundleManagement
{
    /// <summary>
    /// Record of the bundles loaded in this session (name, hash and CRC), in the order they
    /// completed.
    /// </summary>
    public static class AssetBundleLoadedConfig
    {
        private static List<AssetBundleConfig> s_loadedConfigs = new List<AssetBundleConfig>();

        /// <summary>
        /// The configs of the bundles loaded so far.
        /// </summary>
        public static List<AssetBundleConfig> LoadedConfigs
        {
            get { return s_loadedConfigs; }
        }

        /// <summary>
        /// Records a bundle that has finished loading.
        /// </summary>
        public static void AddNewLoadedConfig(AssetBundleConfig a_config)
        {
            s_loadedConfigs.Add(a_config);
        }
    }
}
