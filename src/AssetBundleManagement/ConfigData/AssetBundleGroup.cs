/*
 * ScriptableObject asset naming a group of bundle definitions, with a flag for remote hosting.
 * GetDefinitionByName walks the list and returns the first definition whose BundleName equals the
 * name exactly, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundleManagement.ConfigData
{
    [CreateAssetMenu(fileName = "AssetBundleGroup", menuName = "Data/AssetBundleGroup", order = 1)]
    public class AssetBundleGroup : ScriptableObject
    {
        public string Name;

        public bool IsRemoteHosted;

        public List<AssetBundleDefinition> AssetBundleDefinitions;

        public AssetBundleDefinition GetDefinitionByName(string a_name)
        {
            foreach (AssetBundleDefinition assetBundleDefinition in AssetBundleDefinitions)
            {
                if (assetBundleDefinition.BundleName == a_name)
                {
                    return assetBundleDefinition;
                }
            }

            return null;
        }
    }
}
