/*
 * Serializable root of a bundle config JSON document; the constructor starts the entry list empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace AssetBundleManagement.ConfigData
{
    [Serializable]
    public class AssetBundleConfigFile
    {
        public List<AssetBundleConfig> m_assetBundleConfigs;

        public AssetBundleConfigFile()
        {
            m_assetBundleConfigs = new List<AssetBundleConfig>();
        }
    }
}
