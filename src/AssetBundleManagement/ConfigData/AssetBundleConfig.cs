/*
 * Serializable name, hash and crc entry for one asset bundle.
 */
using System;
using UnityEngine;

namespace AssetBundleManagement.ConfigData
{
    [Serializable]
    public class AssetBundleConfig
    {
        public string Name;
        public string Hash;
        public uint Crc;
    }
}
