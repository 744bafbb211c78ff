/*
 * Exception whose message joins the bundle names with commas, for example a and b give "Asset
 * Bundles 'a, b'". The message then tells the reader to check streaming assets, remote hosting and
 * the group config.
 */
using System;
using System.Collections.Generic;

namespace AssetBundleManagement.Exceptions
{
    public class AssetBundleLoadException : Exception
    {
        
        public AssetBundleLoadException(List<string> a_assetbundleNames) : base(FormatMessage(a_assetbundleNames))
        {
        }
        
        
        private static string FormatMessage(List<string> a_assetbundleNames)
        {
            return "Asset Bundles '" + string.Join(", ", a_assetbundleNames) + "'.  Make sure the AssetBundle exists in the streaming assets folder and in the cloud if remote and is configured and named correctly in the AssetBundleGroupConfig.";
        }
    }
}
