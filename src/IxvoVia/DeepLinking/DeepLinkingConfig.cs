/*
 * Asset holding the associated domains and entitlement file path for deep linking; DevelopBuild
 * always returns false.
 */
using UnityEngine;

namespace IxvoVia.DeepLinking
{
    [CreateAssetMenu(fileName = "DeepLinkingConfig", menuName = "IxvoVia/DeepLinking/DeepLinkingConfig")]
    public class DeepLinkingConfig : ScriptableObject
    {
        public string[] associatedDomains;

        public string entitlementFilePath;

        public bool DevelopBuild {
            get {
                return false;
            }
        }
    }
}
