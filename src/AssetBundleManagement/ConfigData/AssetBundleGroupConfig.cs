/*
 * ScriptableObject holding HD and SD variant suffixes and the list of bundle groups. It also
 * builds a name-to-group dictionary lazily for lookups. The map is built on first access and then
 * kept, so groups added to the list afterwards are not found through it. The static paths both
 * point at the AssetBundles subfolder of streaming assets and log each time they are read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundleManagement.ConfigData
{
    [CreateAssetMenu(fileName = "AssetBundleGroupConfig", menuName = "Data/AssetBundleGroupConfig", order = 0)]
    public class AssetBundleGroupConfig : ScriptableObject
    {
        [Header("Variant Definitions")]
        public string HdVariantSuffix;
        public string SdVariantSuffix;



        [Header("Asset Groups")] [SerializeField]
        private List<AssetBundleGroup> AssetBundleGroups;

        private Dictionary<string, AssetBundleGroup> m_assetBundleGroupMap;

        public Dictionary<string, AssetBundleGroup> AssetBundleBundleGroupMap
        {
            get
            {
                // The private dictionary is not serialized, so it starts null on each load and is
                // built on first use.
                if (m_assetBundleGroupMap == null)
                {
                    CreateMap();
                }

                return m_assetBundleGroupMap;
            }
        }

        public static string Subfolder 
        {
            get 
            {
                return "AssetBundles";
            }
        }

        public static string AssetBundleLoadPath
        {
            get 
            {
                // Load and save paths resolve to the same folder.
                string path = System.IO.Path.Combine(Application.streamingAssetsPath, Subfolder);
                Debug.Log("streaming path = " + path);
                return path;
            }
        }

        public static string AssetBundleSavePath
        {
            get
            {
                string path = System.IO.Path.Combine(Application.streamingAssetsPath, Subfolder);
                Debug.Log("streaming path = " + path);
                return path;
            }
        }


        public List<AssetBundleDefinition> GetAssetBundleDefinitions(string a_groupName)
        {
            // An unknown group name throws KeyNotFoundException from the indexer.
            return AssetBundleBundleGroupMap[a_groupName].AssetBundleDefinitions;
        }

        private void CreateMap()
        {
            m_assetBundleGroupMap = new Dictionary<string, AssetBundleGroup>();
            for (int i = 0; i < AssetBundleGroups.Count; i++)
            {
                // Dictionary.Add throws ArgumentException when two groups share a Name, and
                // ArgumentNullException when a Name is null.
                m_assetBundleGroupMap.Add(AssetBundleGroups[i].Name, AssetBundleGroups[i]);
            }
        }
    }
}
