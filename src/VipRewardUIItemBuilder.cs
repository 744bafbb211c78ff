/*
 * Turns the VipRewardNonConsumable items in the game config into UI data grouped by reward track
 * (free, VIP, depot) and level. It also reports which depot the player owns.
 * GetVipRewardUIDataContainer builds one item per config entry through GetVipRewardUIDataItem and
 * merges entries that share a track and level. Ownership checks go through GameItemConfig. The
 * services are fetched in Awake, so every public method needs Awake to have run first.
 */
using System.Linq;
using UnityEngine;

public class VipRewardUIItemBuilder : MonoBehaviour
{
    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;

    /// <summary>
    /// Fallback image name when no depot is owned or the owned depot has no icon names.
    /// </summary>
    private const string c_defaultDepotImageName = "depot_0";
    
    /// <summary>
    /// Index into IconImageNames used for the depot image.
    /// </summary>
    private const int c_depotImageIndex = 0;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
    }

    public VipRewardUIDataContainer GetVipRewardUIDataContainer(SpriteRepositoryController a_spriteRepositoryController)
    {
        VipRewardUIDataContainer vipRewardUIDataContainer = new VipRewardUIDataContainer();
        vipRewardUIDataContainer.CurrentLevel = m_gamePlayerService.GetPlayerLevel();
        // VIP status means the VIP pass item is owned.
        vipRewardUIDataContainer.IsVip = GetIfVIP();

        System.Collections.Generic.List<VipRewardNonConsumable> vipRewardItems = m_gameConfigService.GameItemConfig.GetItems<VipRewardNonConsumable>(GameItemsConfig.CurrencyTypeFilter.ALL);
        foreach (VipRewardNonConsumable vipRewardItem in vipRewardItems)
        {
            VipRewardUIDataItem vipRewardUIDataItem = GetVipRewardUIDataItem(vipRewardItem, a_spriteRepositoryController);

            // LevelCount ends as the highest Level among all items, whatever their type, or the
            // container's starting value if that is higher.
            if (vipRewardUIDataItem.Level > vipRewardUIDataContainer.LevelCount)
            {
                vipRewardUIDataContainer.LevelCount = vipRewardUIDataItem.Level;
            }

            System.Collections.Generic.SortedDictionary<int, VipRewardUIDataItem> rewardCollection = null;
            // A reward type other than Free, Vip or Depot leaves the collection null, so the item
            // is dropped.
            switch (vipRewardUIDataItem.Type)
            {
                case EVipRewardType.Free:
                    rewardCollection = vipRewardUIDataContainer.FreeRewards;
                    break;
                case EVipRewardType.Vip:
                    rewardCollection = vipRewardUIDataContainer.VipRewards;
                    break;
                case EVipRewardType.Depot:
                    rewardCollection = vipRewardUIDataContainer.DepotRewards;
                    break;
            }

            if (rewardCollection != null)
            {
                // The first item at a level is stored as it is, and later ones only append their
                // reward items to it, so the stored Name is the first one's. Example: two Free
                // rewards at level 3 give one entry with two RewardItems.
                if (rewardCollection.ContainsKey(vipRewardUIDataItem.Level))
                {
                    for (int i = 0; i < vipRewardUIDataItem.RewardItems.Count; i++)
                    {
                        rewardCollection[vipRewardUIDataItem.Level].RewardItems.Add(vipRewardUIDataItem.RewardItems[i]);
                    }
                }
                else
                {
                    rewardCollection[vipRewardUIDataItem.Level] = vipRewardUIDataItem;
                }
            }
        }

        return vipRewardUIDataContainer;
    }

    public VipRewardUIDataItem GetVipRewardUIDataItem(VipRewardNonConsumable a_vipRewardItem, SpriteRepositoryController a_spriteRepositoryController)
    {
        // Each call produces exactly one RewardItem; the caller merges items into multi-item
        // levels.
        VipRewardUIDataItem vipRewardUIDataItem = new VipRewardUIDataItem();
        vipRewardUIDataItem.Type = a_vipRewardItem.VipRewardType;
        vipRewardUIDataItem.Level = a_vipRewardItem.Level;
        vipRewardUIDataItem.Name = a_vipRewardItem.Name;
        
        VipRewardUIDataItem.RewardItem rewardItem = new VipRewardUIDataItem.RewardItem();
        rewardItem.VipRewardItem = a_vipRewardItem;
        foreach (string iconImageName in a_vipRewardItem.IconImageNames)
        {
            // Icon sprites come from the DynamicSpriteRepository in IconImageNames order; if that
            // repository is not registered, GetSprite throws.
            rewardItem.IconImages.Add(a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(iconImageName));
        }

        // Claimed means the reward item itself is owned.
        rewardItem.IsClaimed = m_gameConfigService.GameItemConfig.IsItemOwned(rewardItem.VipRewardItem);

        // Only the first bundled item is used. With no bundle entries, ItemID, ItemBase, ItemType
        // and Amount keep their defaults.
        GCGameItemBase.BundledItemData bundledItemData = a_vipRewardItem.BundleItemsData.Count > 0 ? a_vipRewardItem.BundleItemsData[0] : null;
        if (bundledItemData != null)
        {
            rewardItem.ItemID = bundledItemData.ItemID;
            rewardItem.ItemBase = m_gameConfigService.GameItemConfig.GetItemData(bundledItemData.ItemID);
            rewardItem.ItemType = rewardItem.ItemBase.ItemType;

            GCConsumableGameItem gcConsumableGameItem = rewardItem.ItemBase as GCConsumableGameItem;
            // A consumable reports its Value as the amount; any other item counts as 1.
            if (gcConsumableGameItem != null)
            {
                rewardItem.Amount = gcConsumableGameItem.Value;
            }
            else
            {
                rewardItem.Amount = 1;
            }
        }

        vipRewardUIDataItem.RewardItems.Add(rewardItem);

        return vipRewardUIDataItem;
    }

    private bool GetIfVIP()
    {
        string vipNonConsumableStringID = m_gameConfigService.GameConfig.NonConsumables.VipPass.m_itemID;
        return m_gameConfigService.GameItemConfig.IsItemOwned(vipNonConsumableStringID);
    }

    public string GetCurrentDepotImageName()
    {
        // Example: if the highest owned depot lists icon names "a" and "b", the result is "a";
        // with no depot owned, the result is the default name.
        string depotImageName = c_defaultDepotImageName;

        VipRewardNonConsumable currentDepot = GetCurrentDepot();
        if (currentDepot != null)
        {
            if (currentDepot.IconImageNames != null && currentDepot.IconImageNames.Count > 0)
            {
                depotImageName = currentDepot.IconImageNames[c_depotImageIndex];
            }
        }

        return depotImageName;
    }


    public VipRewardNonConsumable GetCurrentDepot()
    {
        VipRewardNonConsumable currentVipRewardNonConsumable = null;
        // Keeps the owned depot with the highest Level, and on a tie keeps the first one found.
        // Ownership is checked only for depots above the current best. Returns null when no depot
        // is owned.
        var vipDepots = m_gameConfigService.GameItemConfig.GetItems<VipRewardNonConsumable>(GameItemsConfig.CurrencyTypeFilter.ALL).Where(item => item.VipRewardType == EVipRewardType.Depot);
        int highestDepotLevel = -1;
        foreach (var depot in vipDepots)
        {
            if (depot.Level > highestDepotLevel)
            {
                bool owned = m_gameConfigService.GameItemConfig.IsItemOwned(depot);
                if (owned)
                {
                    currentVipRewardNonConsumable = depot;
                    highestDepotLevel = depot.Level;
                }
            }
        }

        return currentVipRewardNonConsumable;
    }
}
