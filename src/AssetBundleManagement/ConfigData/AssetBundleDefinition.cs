using System;

namespace AssetBundleManagement.ConfigData
{
    /// <summary>
    /// One bundle of an AssetBundleGroup, by its file name.
    /// </summary>
    [Serializable]
    public class AssetBundleDefinition
    {
        public string BundleName;
    }
}
