// Stand-in for Unity's UnityEngine.AssetBundle. The bundle file is a JSON document of this
// stand-in's own (readable by JsonUtility):
//   { "assets": [ { "name": "GameBalanceData", "type": "GameBalanceData", "json": "{...}" }, ... ] }
// "type" is a type's full name or plain name; "json" is the asset's serialized fields as JSON (a
// string), applied with JsonUtility.FromJsonOverwrite: for a TextAsset {"m_text":"..."}, for a
// SpriteAtlas {"m_spriteNames":["a","b"]}, for a Sprite "" or "{}". Also holds the CRC-32 used by
// bundle checks, PNG chunks and Animator.StringToHash.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A loaded bundle of assets.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly List<AssetEntry> m_entries;
        private readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        [Serializable]
        internal sealed class BundleDocument
        {
            public List<AssetEntry> assets = new List<AssetEntry>();
        }

        [Serializable]
        internal sealed class AssetEntry
        {
            public string name;
            public string type;
            public string json;
        }

        internal AssetBundle(string a_name, BundleDocument a_document)
        {
            m_name = a_name;
            m_entries = a_document.assets ?? new List<AssetEntry>();
        }

        /// <summary>
        /// True when the bundle holds an asset of that name (case-insensitive).
        /// </summary>
        public bool Contains(string a_name)
        {
            return !m_isDestroyed && FindEntry(a_name) != null;
        }

        /// <summary>
        /// The named asset as a T, built from its JSON on first load (the same object afterwards);
        /// null when absent or of another type.
        /// </summary>
        public T LoadAsset<T>(string a_name) where T : Object
        {
            if (m_isDestroyed)
            {
                Debug.LogError("LoadAsset on an unloaded AssetBundle: " + a_name);
                return null;
            }
            AssetEntry entry = FindEntry(a_name);
            if (entry == null)
            {
                return null;
            }
            if (!m_loaded.TryGetValue(entry.name, out Object asset))
            {
                Type type = FindType(entry.type);
                if (type == null || !typeof(Object).IsAssignableFrom(type))
                {
                    Debug.LogError("AssetBundle " + name + ": unknown asset type " + entry.type + " of " + entry.name);
                    return null;
                }
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    // Fields are read before its Awake and OnEnable, as for a loaded asset.
                    asset = ScriptableObject.CreateInstance(type, entry.json);
                }
                else
                {
                    asset = (Object)SerializedFields.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(entry.json, asset);
                }
                asset.m_name = entry.name;
                m_loaded[entry.name] = asset;
            }
            return asset as T;
        }

        /// <summary>
        /// Unloads the bundle; with true the assets loaded from it are destroyed too.
        /// </summary>
        public void Unload(bool a_unloadAllLoadedObjects)
        {
            if (a_unloadAllLoadedObjects)
            {
                foreach (Object asset in m_loaded.Values)
                {
                    asset.m_isDestroyed = true;
                }
            }
            m_loaded.Clear();
            m_isDestroyed = true;
        }

        private AssetEntry FindEntry(string a_name)
        {
            return m_entries.Find(entry => string.Equals(entry.name, a_name, StringComparison.OrdinalIgnoreCase));
        }

        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        private static Type FindType(string a_typeName)
        {
            if (string.IsNullOrEmpty(a_typeName))
            {
                return null;
            }
            if (s_types.TryGetValue(a_typeName, out Type cached))
            {
                return cached;
            }
            Type found = null;
            foreach (Type type in typeof(AssetBundle).Assembly.GetTypes())
            {
                if (type.FullName == a_typeName || (found == null && type.Name == a_typeName))
                {
                    found = type;
                }
            }
            s_types[a_typeName] = found;
            return found;
        }
    }

    /// <summary>
    /// CRC-32 (the zlib/PNG polynomial).
    /// </summary>
    internal static class Crc32
    {
        private static readonly uint[] s_table = BuildTable();

        private static uint[] BuildTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        public static uint Compute(byte[] a_data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte value in a_data)
            {
                crc = s_table[(crc ^ value) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
