/*
 * Rolls loot box contents and turns them into purchases and UI data. GetLootItems walks each roll
 * table of a box type, loading its JSON into the shared LootTableDataAsset before rolling, and
 * marks at most one result per table as ad-gated. BundleAndPurchaseItems grants the other results
 * as one bundle. The ad item is held through SetItemToUnlock until UnlockItem grants it and logs
 * analytics. GetGCGameItemRefByType maps box types to config items.
 */
using PriraRen.Skeleton.Purchasing;
using PriraRen.Skeleton.Services;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class LootBoxManager : MonoBehaviour
{
    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;
    private GameBalanceService m_gameBalanceService;
    /// <summary>
    /// Pending ad-gated item; while it is null, UnlockItem does nothing.
    /// </summary>
    private GCGameItemBase m_itemToUnlock;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
    }
    
    /// <summary>
    /// An unlisted box type logs an error and returns null.
    /// </summary>
    public GCGameItemReference GetGCGameItemRefByType(LootBoxType a_lootBoxType)
    {
        GCGameItemReference retVal = null;
        switch (a_lootBoxType)
        {
            case LootBoxType.FREE_BOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.FreeBox;
                break;
            case LootBoxType.LOST_BOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.LostBox;
                break;
            case LootBoxType.SPECIAL_DELIVERY:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.SpecialDelivery;
                break;
            case LootBoxType.MECHANICS_TOOLBOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.MechanicsToolbox;
                break;
            case LootBoxType.DECORATORS_TOOLBOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.DecoratorsToolbox;
                break;
            case LootBoxType.PILE_BOXES:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.PileOfBoxes;
                break;
            case LootBoxType.STACK_BOXES:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.StackOfBoxes;
                break;
            case LootBoxType.MOUNTAIN_BOXES:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.MountainOfBoxes;
                break;
            case LootBoxType.TUTORIAL_BOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.TutorialBox;
                break;
            case LootBoxType.TUTORIAL_BOX_2:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.TutorialBox2;
                break;
            case LootBoxType.GOLD_BOX:
                retVal = m_gameConfigService.GameConfig.LootTypeItems.GoldBox;
                break;
            default:
                Debug.LogError("Loot box type not found");
                break;
        }

        return retVal;
    }
    
    public List<LootResult> GetLootItems(LootBoxType a_lootBoxType, LootTableDataAsset a_lootTableDataAsset, LevelupRewardData a_levelupRewardData)
    {
        List<LootResult> lootResults = new List<LootResult>();

        LootTableDataAsset.LootBoxTableData lootBoxTableData = a_lootTableDataAsset.LootBoxTables[a_lootBoxType];
        
        foreach (LootTableDataAsset.LootBoxTableRolls lootBoxTableRoll in lootBoxTableData.LootBoxTableRolls)
        {
            // ImportData loads this table into CurrentLootTable, so it must run before the rolls
            // below read from it.
            a_lootTableDataAsset.ImportData(lootBoxTableRoll.LootBoxTableJson.text);
            
            // -1 never equals a roll index, so boxes without an ad get no ad item. Otherwise Range
            // picks an index from 0 to n − 1; for example, n = 3 gives 0, 1 or 2.
            int adRoll = -1;
            if (lootBoxTableData.HasAd)
            {
                adRoll = UnityEngine.Random.Range(0, lootBoxTableRoll.LootBoxRollAmount);
            }
            
            for (int roll = 0; roll < lootBoxTableRoll.LootBoxRollAmount; roll++)
            {
                // A new GUID string is made for each roll and passed as the item id.
                string id = Guid.NewGuid().ToString();
                // Receives the results gathered so far, including those from earlier tables.
                GCGameItemBase data = a_lootTableDataAsset.CurrentLootTable.GetLootTableItem(m_gameConfigService.GameItemConfig, m_gameBalanceService.Data, id, 
                    a_levelupRewardData, m_gamePlayerService.GetPlayerLevel(), lootResults);

                LootResult result = new LootResult
                {
                    Item = data,
                    HasAd = adRoll == roll
                };

                lootResults.Add(result);
            }
        }

        return lootResults;
    }

    public LootUIDataContainer GetUIDataContainer(List<LootResult> a_lootItems, LootUIItemBuilder a_lootUiItemBuilder, LootBoxType a_lootBoxType, 
                                                  LootTableDataAsset a_lootTableDataAsset, SpriteRepositoryController a_spriteRepositoryController)
    {
        // The sprites and the HasAd flag come from the box's table entry, not from the rolled
        // items.
        LootTableDataAsset.LootBoxTableData lootBoxTableData = a_lootTableDataAsset.LootBoxTables[a_lootBoxType];

        LootUIDataContainer container = new LootUIDataContainer
        {
            ClosedBoxSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(lootBoxTableData.LootBoxClosedSpriteName),
            OpenBoxSprite = a_spriteRepositoryController.GetSprite<DynamicSpriteRepository>(lootBoxTableData.LootBoxOpenSpriteName),
            HasAd = lootBoxTableData.HasAd,
            DataItems = GetUIDataItems(a_lootItems, a_lootUiItemBuilder)
        };

        return container;
    }
    
    public List<LootUIDataItem> GetUIDataItems(List<LootResult> a_lootItems, LootUIItemBuilder a_lootUiItemBuilder)
    {
        // Builds one UI item per result, in the same order.
        return a_lootItems.Select(a_lootUiItemBuilder.GetUIItem).ToList();
    }

    public void SetItemToUnlock(GCGameItemBase a_item)
    {
        m_itemToUnlock = a_item;
    }
    
    public void UnlockItem()
    {
        if (m_itemToUnlock == null)
        {
            return;
        }
        
        m_gameConfigService.GameItemConfig.PurchaseItem(m_itemToUnlock, null, 1,true,false,false);

        Dictionary<string, object> analyticsItems = new Dictionary<string, object>();
        analyticsItems.Add("item_name", m_itemToUnlock.Name);
        analyticsItems.Add("item_id", m_itemToUnlock.ID);
        // Logs the name and id of the unlocked item.
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.LOOTBOX_AD_UNLOCK, analyticsItems);
    }

    public void BundleAndPurchaseItems(List<LootResult> a_lootItems, LootBoxType a_lootBoxType)
    {
        RewardConsumable bundle =
            (RewardConsumable) m_gameConfigService.GameItemConfig.GetItemData(m_gameConfigService.GameConfig.LootRewardBundleItem.m_itemID);

        // Ad-gated results are left out, since UnlockItem grants them separately.
        List<GCGameItemBase> itemsToBundle = a_lootItems.Where(Item => !Item.HasAd)
            .Select(Item => Item.Item)
            .ToList();

        bundle.AddBundledItems(itemsToBundle);
        // Origin is the lowercased enum name; for example, FREE_BOX becomes "free_box".
        bundle.Origin = a_lootBoxType.ToString().ToLower();
        
        m_gameConfigService.GameItemConfig.PurchaseItem(bundle, null, 1, true, false, false);
    }

    /// <summary>
    /// Imports each roll table in turn and returns false at the first one not fully owned. It
    /// returns true only if every table is owned, including when there are no tables.
    /// </summary>
    public bool IsEverythingOwned(LootBoxType a_lootBoxType, LootTableDataAsset a_lootTableDataAsset)
    {
        List<LootTableDataAsset.LootBoxTableRolls> lootRolls = a_lootTableDataAsset.LootBoxTables[a_lootBoxType].LootBoxTableRolls;
        
        foreach (LootTableDataAsset.LootBoxTableRolls lootRoll in lootRolls)
        {
            a_lootTableDataAsset.ImportData(lootRoll.LootBoxTableJson.text);
            if (!a_lootTableDataAsset.CurrentLootTable.IsEverythingOwned(m_gameConfigService.GameItemConfig))
            {
                return false;
            }
        }
        
        return true;
    }
}
