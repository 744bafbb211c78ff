/*
 * Exception for a bundle not loaded in a group; names "ui" and "main" give "Asset Bundles 'ui' not
 * loaded 'main'", followed by advice to check the group config.
 */
using System;

namespace AssetBundleManagement.Exceptions
{
    public class AssetBundleNotFoundException : Exception
    {
        public AssetBundleNotFoundException(string a_assetbundleName, string a_groupName) : base(FormatMessage(a_assetbundleName, a_groupName))
        {
        }
        
        private static string FormatMessage(string a_assetBundleName, string a_groupName)
        {
            return "Asset Bundles '" + a_assetBundleName + "' not loaded '" + a_groupName + "'.  Make sure the AssetBundle exists and is configured and named correctly in the AssetBundleGroupConfig.";
        }
    }
}
