/*
 * Exception for an asset not found; its message names the asset and its type and says the
 * containing bundle must be loaded before Get.
 */
using System;

namespace AssetBundleManagement.Exceptions
{
    public class AssetNotFoundException : Exception
    {
        public AssetNotFoundException(string a_assetName, Type a_assetType) : base(FormatMessage(a_assetName, a_assetType))
        {
        }
        
        private static string FormatMessage(string a_assetName, Type a_assetType)
        {
            return "Asset '" + a_assetName + "' of type (" + a_assetType + ") not found.  The AssetBundle that contains " +
                   "the requested asset must be loaded before calling Get.";
        }
    }
}
