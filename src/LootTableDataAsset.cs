using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The loot box tables: for each box type its roll groups, each group a loot table (JSON) and how
/// many times it is rolled. ImportData loads one group's table as CurrentLootTable.
/// </summary>
public class LootTableDataAsset : ScriptableObject
{
    /// <summary>
    /// One box type's roll groups, whether one roll per group is unlocked by an advert, and the
    /// box's sprite names.
    /// </summary>
    [Serializable]
    public class LootBoxTableData
    {
        public List<LootTableDataAsset.LootBoxTableRolls> LootBoxTableRolls = new List<LootTableDataAsset.LootBoxTableRolls>();
        public bool HasAd;
        public string LootBoxClosedSpriteName;
        public string LootBoxOpenSpriteName;
    }

    /// <summary>
    /// One roll group: the loot table's JSON (the form ImportData reads) and how many items are
    /// rolled from it.
    /// </summary>
    [Serializable]
    public class LootBoxTableRolls
    {
        public TextAsset LootBoxTableJson;
        public int LootBoxRollAmount;
    }

    /// <summary>
    /// One entry of a loot table: a catalogue item, its weight against the table's other entries
    /// and the player level from which it can be rolled.
    /// </summary>
    [Serializable]
    public class LootTableEntry
    {
        public string ItemID;
        public int Weight;
        public int MinLevel;
    }

    /// <summary>
    /// A loot table: weighted catalogue items. Its JSON is {"Entries": [{"ItemID", "Weight",
    /// "MinLevel"}, …]}.
    /// </summary>
    [Serializable]
    public class LootTable
    {
        public List<LootTableEntry> Entries = new List<LootTableEntry>();

        /// <summary>
        /// Picks one catalogue item at random, each entry with a chance in proportion to its
        /// weight, among the entries the player can get: those whose MinLevel is at most
        /// a_playerLevel, leaving out non-consumables that are owned or already in a_alreadyRolled
        /// (consumables can come again). When none is left, an owned or rolled item of the level
        /// comes again, so every roll gives an item; a level below every entry's counts as the
        /// lowest entry level. The other arguments are what every roll is given; the pick does
        /// not depend on them.
        /// </summary>
        public GCGameItemBase GetLootTableItem(GameItemsConfig a_itemConfig, GameBalanceData a_balance, string a_guid,
            LevelupRewardData a_levelupRewardData, int a_playerLevel, List<LootResult> a_alreadyRolled)
        {
            List<LootTableEntry> candidates = new List<LootTableEntry>();
            foreach (LootTableEntry entry in Entries)
            {
                if (entry.MinLevel > a_playerLevel)
                {
                    continue;
                }

                GCGameItemBase item = a_itemConfig.GetItemData(entry.ItemID);

                if (!item.IsConsumable && (a_itemConfig.IsItemOwned(item.ID) || a_alreadyRolled.Any(result => result.Item == item)))
                {
                    continue;
                }

                candidates.Add(entry);
            }

            if (candidates.Count == 0)
            {
                candidates = Entries.Where(entry => entry.MinLevel <= Math.Max(a_playerLevel, Entries.Min(other => other.MinLevel))).ToList();
            }

            int totalWeight = candidates.Sum(entry => entry.Weight);
            if (totalWeight == 0)
            {
                return null;
            }

            int roll = UnityEngine.Random.Range(0, totalWeight);
            foreach (LootTableEntry entry in candidates)
            {
                if (roll < entry.Weight)
                {
                    return a_itemConfig.GetItemData(entry.ItemID);
                }

                roll -= entry.Weight;
            }

            return null;
        }

        /// <summary>
        /// True when the player owns the item of every entry.
        /// </summary>
        public bool IsEverythingOwned(GameItemsConfig a_itemConfig)
        {
            return Entries.All(entry => a_itemConfig.IsItemOwned(entry.ItemID));
        }
    }

    private LootTable m_currentLootTable;

    /// <summary>
    /// Each box type's table data.
    /// </summary>
    public Dictionary<LootBoxType, LootBoxTableData> LootBoxTables = new Dictionary<LootBoxType, LootBoxTableData>();

    /// <summary>
    /// The table ImportData loaded last (null before the first import).
    /// </summary>
    public LootTable CurrentLootTable
    {
        get { return m_currentLootTable; }
    }

    /// <summary>
    /// Loads the loot table in a_json (the form LootTable describes) as CurrentLootTable.
    /// </summary>
    public void ImportData(string a_json)
    {
        m_currentLootTable = JsonUtility.FromJson<LootTable>(a_json);
    }
}
