/*
 * Tracks the boosters for a run and builds the booster machine's list. Awake fills per-type maps
 * for value, active state, consumable item and duration from the BoosterType enum and the balance
 * data. GetBoosterMachineUIItems turns the rewards available at the player's level into UI items,
 * keeps the equipped ones and tops them up with distinct random rewarded ones up to the unlockable
 * cap. It caches both the reward data and the result for UpdateBoosterMachineUIItems and
 * GetActiveBoosterUIItems. During play, SetConsumableItem counts starting boosters and
 * SetBoosterActive records used types, and together they give the end count.
 * PurchaseSaveBoostersCurrency spends gems to bundle the items of the active boosters into a
 * reward consumable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    #region exposed variables
    [SerializeField]
    private BoosterUILibrary m_boosterUILibrary;

    [SerializeField]
    private TransactionManager m_transactionManager;
    #endregion

    #region private variables

    private BoosterUIDataItemBuilder m_boosterUIItemBuilder;

    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;
    private MessageService m_messageService;

    /// <summary>
    /// Multiplier per type. Awake sets it to 1.0 for every type, and CraftNewBooster replaces it
    /// with the consumable's value.
    /// </summary>
    private Dictionary<BoosterType, float> m_boosterValueMap;
    /// <summary>
    /// Active flag per type. SetBoosterActive writes it, and GetActiveBoosters,
    /// NumberOfActivePowerups and SaveBoosters read it.
    /// </summary>
    private Dictionary<BoosterType, bool> m_boosterActiveMap;
    /// <summary>
    /// Consumable item per type, null until SetConsumableItem stores one.
    /// </summary>
    private Dictionary<BoosterType, GCConsumableGameItem> m_boosterConsumableItemMap;
    /// <summary>
    /// Holds only the five types added in Awake. GetRewardedBoostersUIItems reads it with the
    /// indexer, so a reward of any other type throws KeyNotFoundException.
    /// </summary>
    private Dictionary<BoosterType, float> m_boosterDurationMap;

    /// <summary>
    /// Last list built by GetBoosterMachineUIItems, null until that first runs.
    /// </summary>
    private List<BoosterUIDataItem> m_boosterMachineUIItems;
    /// <summary>
    /// Types activated at least once since InitialiseEquippedBoosterConsumables last cleared the
    /// set. Because it is a set, activating the same type again still counts once.
    /// </summary>
    private HashSet<BoosterType> m_usedBoosters;

    private LevelupRewardData m_levelupRewardData;

    /// <summary>
    /// Counts SetConsumableItem calls since the last reset, not distinct types.
    /// </summary>
    private int m_startingPowerupCount;
    #endregion

    #region public variables
    public bool IsPowerUpActive { get; set; }
    #endregion


    #region unity methods
    void Awake()
    {
        m_usedBoosters = new HashSet<BoosterType>();
        m_boosterValueMap = new Dictionary<BoosterType, float>();
        m_boosterActiveMap = new Dictionary<BoosterType, bool>();
        m_boosterConsumableItemMap = new Dictionary<BoosterType, GCConsumableGameItem>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_boosterUIItemBuilder = new BoosterUIDataItemBuilder(m_gameConfigService);

        // Enum.GetValues returns an array of the enum type, so the as cast yields BoosterType[].
        // Each map gets one entry per enum member, and the indexer reads further on depend on
        // that.
        BoosterType[] powerupTypes = Enum.GetValues(typeof(BoosterType)) as BoosterType[];

        foreach (BoosterType powerupType in powerupTypes)
        {
            m_boosterValueMap.Add(powerupType, (float)1.0);
            m_boosterActiveMap.Add(powerupType, false);
            m_boosterConsumableItemMap.Add(powerupType, null);
        }

        GameBalanceService balanceService = ServiceLocator.GetService<GameBalanceService>();

        GameBalanceData balanceData = balanceService.Data;

        m_boosterDurationMap = new Dictionary<BoosterType, float>();

        m_boosterDurationMap.Add(BoosterType.BALLOON_STACK, balanceData.BalloonStackDurationSeconds);
        m_boosterDurationMap.Add(BoosterType.JUMP_GLIDE, balanceData.JumpDurationSeconds);
        m_boosterDurationMap.Add(BoosterType.MONSTER_MINI, balanceData.MonsterMiniDurationSeconds);
        m_boosterDurationMap.Add(BoosterType.STACK_FREEZE, balanceData.StackFreezeDurationSeconds);
        m_boosterDurationMap.Add(BoosterType.TURBO_BOOST, balanceData.TurboBoostDurationSeconds);
    }
    #endregion

    #region public methods
    public void UpdateBoosterMachineUIItems()
    {
        // Does nothing until GetBoosterMachineUIItems has supplied reward data at least once.
        if (m_levelupRewardData == null)
            return;

        // Rebuilding re-caches the list and draws the unequipped boosters again at random.
        GetBoosterMachineUIItems(m_levelupRewardData);
    }

    public void SetBoostersInactive()
    {
        BoosterType[] powerupTypes = Enum.GetValues(typeof(BoosterType)) as BoosterType[];

        foreach (BoosterType powerupType in powerupTypes)
        {
            // Goes through SetBoosterActive with false, which leaves m_usedBoosters untouched.
            SetBoosterActive(powerupType, false);
        }
    }

    public List<BoosterUIDataItem> GetActiveBoosterUIItems()
    {
        // Returning null separates "never built" from a built list that has no equipped items.
        if (m_boosterMachineUIItems == null)
            return null;

        List<BoosterUIDataItem> boosterUIDataItems = new List<BoosterUIDataItem>();

        foreach (BoosterUIDataItem boosterUIItem in m_boosterMachineUIItems)
        {
            if (boosterUIItem.IsEquipped)
            {
                boosterUIDataItems.Add(boosterUIItem);
            }
        }

        return boosterUIDataItems;
    }

    /// <summary>
    /// Sets the value and item for the booster's type, then grants one unit of its consumable.
    /// SetConsumableItem also raises the starting count.
    /// </summary>
    public void CraftNewBooster(GameItemsConfig a_gameItemConfig, BoosterUIDataItem a_boosterUIDataItem)
    {
        SetBoosterValue(a_boosterUIDataItem.Type, a_boosterUIDataItem.Consumable.Value);
        SetConsumableItem(a_boosterUIDataItem.Type, a_boosterUIDataItem.Consumable.Item);
        a_gameItemConfig.PurchaseConsumableItem(a_boosterUIDataItem.Consumable.Item, null, 1);
    }

    /// <summary>
    /// Resets the used set and the starting count, then registers each equipped item. Example: two
    /// equipped items give a starting count of 2, and after one type is activated EndPowerupCount
    /// returns 1.
    /// </summary>
    public void InitialiseEquippedBoosterConsumables(List<BoosterUIDataItem> a_equippedUIDataItems)
    {
        m_usedBoosters.Clear();
        m_startingPowerupCount = 0;

        foreach (BoosterUIDataItem boosterUIDataItem in a_equippedUIDataItems)
        {
            SetConsumableItem(boosterUIDataItem.Type, boosterUIDataItem.Consumable.Item);
        }
    }

    public List<BoosterUIDataItem> GetBoosterMachineUIItems(LevelupRewardData a_levelupRewardData)
    {
        // Stored so UpdateBoosterMachineUIItems can rebuild later with the same data.
        m_levelupRewardData = a_levelupRewardData;

        List<BoosterUIDataItem> rewardedBoosterUIDataItems = GetRewardedBoostersUIItems(a_levelupRewardData);

        List<BoosterUIDataItem> equippedBoosterUIDataItems = GetEquippedBoosterUIItems(rewardedBoosterUIDataItems);

        var availableBoostersUnlockable = a_levelupRewardData.GetAvailableBoosters(m_gamePlayerService.GetPlayerLevel());

        // The cap is the smaller of the available count and the constant, the same rule as the
        // slot cap in BoosterMachineManager.IsPurchaseButtonsEnabled.
        var boostersUnlockableAmount = availableBoostersUnlockable.Count >=
                                       GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
            ? GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
            : availableBoostersUnlockable.Count;

        // The equipped items come first, and random rewarded items fill the remainder.
        List<BoosterUIDataItem> boosterUIDataItems = GetBoostersTotalAmount(equippedBoosterUIDataItems,
            rewardedBoosterUIDataItems, boostersUnlockableAmount);

        m_boosterMachineUIItems = boosterUIDataItems;
        return boosterUIDataItems;
    }

    public List<BoosterUIDataItem> GetEquippedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
    {
        return a_boosterList.Where(booster => booster.IsEquipped).ToList();
    }

    public List<BoosterUIDataItem> GetUnequippedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
    {
        return a_boosterList.Where(booster => booster.IsEquipped == false).ToList();
    }

    public List<BoosterUIDataItem> GetUsedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
    {
        return a_boosterList.Where(booster => m_usedBoosters.Contains(booster.Type)).ToList();
    }

    public void SetBoosterValue(BoosterType a_type, float a_value)
    {
        m_boosterValueMap[a_type] = a_value;
    }

    public float GetPowerupValue(BoosterType a_type)
    {
        return m_boosterValueMap[a_type];
    }

    public void SetConsumableItem(BoosterType a_type, GCConsumableGameItem a_item)
    {
        m_boosterConsumableItemMap[a_type] = a_item;
        // Every call counts, including calls from CraftNewBooster, so crafting mid-run raises the
        // starting count.
        m_startingPowerupCount++;
    }

    public GCConsumableGameItem GetConsumableItem(BoosterType a_type)
    {
        return m_boosterConsumableItemMap[a_type];
    }

    public void SetBoosterActive(BoosterType a_type, bool a_value)
    {
        m_boosterActiveMap[a_type] = a_value;

        // Only activation records use. Deactivating never removes a type from the used set.
        if (a_value)
        {
            m_usedBoosters.Add(a_type);
        }
    }

    public bool IsBoosterActive(BoosterType a_type)
    {
        return m_boosterActiveMap[a_type];
    }

    public int StartingPowerupCount()
    {
        return m_startingPowerupCount;
    }

    public int EndPowerupCount()
    {
        // Starting boosters minus the distinct types activated since the last reset.
        return StartingPowerupCount() - m_usedBoosters.Count;
    }

    public int NumberOfActivePowerups()
    {
        return m_boosterActiveMap.Count(powerup => powerup.Value == true);
    }

    /// <summary>
    /// Only GemConsumable is handled; any other T returns false without spending. After a
    /// successful gem spend it plays the purchase sound and saves the active boosters.
    /// </summary>
    public bool PurchaseSaveBoostersCurrency<T>(GameConfigService a_gameConfigService, int a_amountOfGemsToSpend) where T : BeanConsumableGameItem
    {
        if (typeof(GemConsumable) == typeof(T))
        {
            bool purchaseSuccess = m_transactionManager.SpendAmountOfItem<GemConsumable>(a_amountOfGemsToSpend, Origin.SAVE_BOOSTER);

            if (purchaseSuccess)
            {
                m_messageService.Send("SFX_PLAY_PURCHASE");

                SaveBoosters(a_gameConfigService);

                return true;
            }
        }

        return false;
    }

    public List<BoosterType> GetActiveBoosters()
    {
        List<BoosterType> activeBoosters = new List<BoosterType>();

        foreach (KeyValuePair<BoosterType, bool> kvp in m_boosterActiveMap)
        {
            if (kvp.Value == true)
                activeBoosters.Add(kvp.Key);
        }

        return activeBoosters;
    }

    public bool WasBoosterUsed(BoosterType a_boosterType)
    {
        return m_usedBoosters.Contains(a_boosterType);
    }
    #endregion


    #region private methods
    /// <summary>
    /// Collects the consumable item of every active type. If there are any, they are added to the
    /// configured reward bundle item and one unit of that bundle is granted. Nothing is granted
    /// when no booster is active.
    /// </summary>
    private void SaveBoosters(GameConfigService a_gameConfigService)
    {
        List<GCGameItemBase> savedPowerups = new List<GCGameItemBase>();

        BoosterType[] boosterTypes = Enum.GetValues(typeof(BoosterType)) as BoosterType[];

        foreach (BoosterType boosterType in boosterTypes)
        {
            if (IsBoosterActive(boosterType))
            {
                savedPowerups.Add(GetConsumableItem(boosterType));
            }
        }

        if (savedPowerups.Count > 0)
        {
            // Create the consumable collection and add the items to save into it
            RewardConsumable boosterRewardConsumable = a_gameConfigService.GameItemConfig.GetItemData(a_gameConfigService.GameConfig.PowerupRewardBundleItem.m_itemID) as RewardConsumable;
            boosterRewardConsumable.AddBundledItems(savedPowerups);

            // Now store the collection
            a_gameConfigService.GameItemConfig.PurchaseConsumableItem(boosterRewardConsumable, null, 1);
        }
    }

    /// <summary>
    /// Starts from a copy of the equipped items and appends distinct random rewarded items until
    /// the cap is reached. Example: with a cap of 3 and one equipped item, two extra items are
    /// added. If the equipped items already meet or exceed the cap, the amount is zero or negative,
    /// the loop never runs, and every equipped item is kept.
    /// </summary>
    private List<BoosterUIDataItem> GetBoostersTotalAmount(List<BoosterUIDataItem> a_equippedBoosterUIItems, List<BoosterUIDataItem> a_rewardedBoosterUIItems, int a_boostersUnlockableAmount)
    {
        var boosterTotalAmount = new List<BoosterUIDataItem>(a_equippedBoosterUIItems);

        var amount = a_boostersUnlockableAmount - a_equippedBoosterUIItems.Count;

        for (int i = 0; i < amount; i++)
        {
            var nextItem = GetRandomBooster(a_rewardedBoosterUIItems);

            // Redraws until the item is not already in the list, which keeps entries distinct.
            while (boosterTotalAmount.Contains(nextItem))
            {
                nextItem = GetRandomBooster(a_rewardedBoosterUIItems);
            }

            boosterTotalAmount.Add(nextItem);
        }

        return boosterTotalAmount;
    }

    private BoosterUIDataItem GetRandomBooster(List<BoosterUIDataItem> a_boosterList)
    {
        // The int overload of Random.Range excludes Count, so the index is always in range for a
        // non-empty list.
        return a_boosterList[UnityEngine.Random.Range(0, a_boosterList.Count)];
    }

    /// <summary>
    /// Builds one UI item per booster reward available at the player's level, taking its duration
    /// from m_boosterDurationMap.
    /// </summary>
    public List<BoosterUIDataItem> GetRewardedBoostersUIItems(LevelupRewardData a_levelupRewardData)
    {
        List<BoosterLevelReward> boosterLevelRewards = a_levelupRewardData.GetAvailableBoosters(m_gamePlayerService.GetPlayerLevel());
        List<BoosterUIDataItem> boosterUIDataItems = new List<BoosterUIDataItem>();

        foreach (BoosterLevelReward boosterLevelReward in boosterLevelRewards)
        {
            float boosterLevelRewardDuration = m_boosterDurationMap[boosterLevelReward.BoosterType];
            var boosterUIDataItem = m_boosterUIItemBuilder.GetBoosterUiItem(
                boosterLevelReward.BoosterType, m_boosterUILibrary, boosterLevelRewardDuration);

            boosterUIDataItems.Add(boosterUIDataItem);
        }

        return boosterUIDataItems;
    }
    #endregion

}
