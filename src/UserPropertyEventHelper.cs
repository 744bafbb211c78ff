/*
 * Keeps persistent activity counters and reports them as analytics user properties, and logs spend
 * and earn events for virtual currency and cosmetics. Awake sets Instance and fetches the item
 * config. Start loads the counters from a DataFactory file and then subscribes to item config
 * callbacks, so the public counter methods need Start to have run. Each counter handler
 * increments, saves, then sends the new total. Spend and earn handlers log an event and refresh
 * the matching current-balance property. The GameStateMachine setter supplies the state name used
 * in origin strings.
 */
using PriraRen.Util;
using System.Collections.Generic;
using UnityEngine;
using static GameItemsConfig;
using static IAPManager;

public class UserPropertyEventHelper : MonoBehaviour
{
    private GameStateMachine m_gameStateMachine = null;
    private GameItemsConfig m_gameItemConfig;
    private GameBalanceService m_gameBalanceService;
    /// <summary>
    /// Persisted counters; null until LoadState runs in Start.
    /// </summary>
    private DataFactory<UserPropertyEventHelperData> m_userPropertyEventHelperData;
    /// <summary>
    /// File name handed to DataFactory for loading and saving the counters.
    /// </summary>
    private string m_userPropertyEventHelperDataFileName = "UserPropertyEventHelperData";
    public static UserPropertyEventHelper Instance { get; private set; }

    /// <summary>
    /// Write-only. While unset, GetItemOrigin uses a fixed label instead of a state name.
    /// </summary>
    public GameStateMachine GameStateMachine { set { m_gameStateMachine = value; } }

    /// <summary>
    /// Only interstitial and rewarded adverts change a counter; other types fall through the switch
    /// unchanged.
    /// </summary>
    public void OnAdCompleted(IxvoVia.Adverts.AdvertTypeEnum a_advertTypeEnum)
    {
        switch (a_advertTypeEnum)
        {
            case IxvoVia.Adverts.AdvertTypeEnum.INTERSTITIAL:
                {
                    // The counter is saved before the property is sent, so the stored total
                    // matches the reported one.
                    m_userPropertyEventHelperData.Data.m_interstitialAdCount++;
                    SaveState();
                    AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.INT_ADS_COMPLETED, m_userPropertyEventHelperData.Data.m_interstitialAdCount.ToString());
                }
                break;
            case IxvoVia.Adverts.AdvertTypeEnum.REWARDED_VIDEO:
                {
                    m_userPropertyEventHelperData.Data.m_rewardedAdCount++;
                    SaveState();
                    AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.REWARDED_ADS_COMPLETED, m_userPropertyEventHelperData.Data.m_rewardedAdCount.ToString());
                }
                break;
        }
    }

    public void OnLootBoxOpened()
    {
        m_userPropertyEventHelperData.Data.m_totalLootboxesOpened++;
        SaveState();
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.TOTAL_LOOTBOXES_OPENED, m_userPropertyEventHelperData.Data.m_totalLootboxesOpened.ToString());
    }

    public void OnRequestAttempt()
    {
        m_userPropertyEventHelperData.Data.m_requestAttemptsCount++;
        SaveState();
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.REQUEST_ATTEMPTS_COUNT, m_userPropertyEventHelperData.Data.m_requestAttemptsCount.ToString());
    }

    private void Awake()
    {
        Instance = this;
        m_gameItemConfig = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
    }

    /// <summary>
    /// LoadState must come before InitCallbacks so that callbacks find the data factory created.
    /// </summary>
    private void Start()
    {
        LoadState();
        InitCallbacks();
    }

    private void LoadState()
    {
        m_userPropertyEventHelperData = new DataFactory<UserPropertyEventHelperData>(m_userPropertyEventHelperDataFileName);
    }

    private void SaveState()
    {
        m_userPropertyEventHelperData.Save(false);
    }

    /// <summary>
    /// Registers one shared handler for the same twelve cosmetic types counted elsewhere, plus four
    /// item config events.
    /// </summary>
    private void InitCallbacks()
    {
        // unlocked cosmetics
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonSkinNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonTopperNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonTrailNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<CommonWheelNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareSkinNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareTopperNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareTrailNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<RareWheelNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicSkinNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicTopperNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicTrailNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.RegisterOnNewItemOwnedCallback<EpicWheelNonConsumable>(OnCosmeticItemUnlocked);
        m_gameItemConfig.OnIAPGameItemPurchased += OnIAPGameItemPurchased;
        m_gameItemConfig.OnConsumableGameItemSpent += OnConsumableGameItemSpent;
        m_gameItemConfig.OnConsumableGameItemActioned += OnConsumableGameItemActioned;
        m_gameItemConfig.OnNonConsumableGameItemActioned += OnNonConsumableGameItemActioned;
    }

    /// <summary>
    /// Adds the item's USD price once per call and counts one purchase; a_quantity is not used. For
    /// example, two purchases priced 4.99 bring m_usdSpent to 9.98, reported through float
    /// ToString.
    /// </summary>
    private void OnIAPGameItemPurchased(GCGameItemBase a_item, int a_quantity, string a_receiptValidationState, Origin a_origin)
    {
        m_userPropertyEventHelperData.Data.m_usdSpent += m_gameItemConfig.GetIAPProductPriceInUSD(a_item);
        m_userPropertyEventHelperData.Data.m_iapCount++;
        SaveState();
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.IAP_COUNT, m_userPropertyEventHelperData.Data.m_iapCount.ToString());
        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.USD_SPENT, m_userPropertyEventHelperData.Data.m_usdSpent.ToString());
    }

    /// <summary>
    /// Recounts every owned cosmetic across all twelve types rather than incrementing. The reported
    /// total therefore reflects current ownership, and nothing is persisted here.
    /// </summary>
    private void OnCosmeticItemUnlocked(GCNonConsumableGameItem a_item)
    {
        int numCosmeticsUnlocked = 0;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<CommonSkinNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<CommonTopperNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<CommonTrailNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<CommonWheelNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<RareSkinNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<RareTopperNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<RareTrailNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<RareWheelNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<EpicSkinNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<EpicTopperNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<EpicTrailNonConsumable>().Count;
        numCosmeticsUnlocked += m_gameItemConfig.GetNonConsumableItemsOwned<EpicWheelNonConsumable>().Count;

        AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.TOTAL_COSMETICS_UNLOCKED, numCosmeticsUnlocked.ToString());
    }

    /// <summary>
    /// Walks SoftCurrencyType and SoftCurrencyCost together by index. The cost is taken as listed
    /// and is not multiplied by a_quantity. For example, an item priced at 100 GoldConsumable and 5
    /// GemConsumable adds 5 to gems spent, logs two spend events, and refreshes the coin and gem
    /// balances, then the item's own type.
    /// </summary>
    private void OnConsumableGameItemSpent(GCGameItemBase a_itembought, int a_quantity)
    {
        for (int i = 0; i < a_itembought.SoftCurrencyType.Count; i++)
        {
            if (a_itembought.SoftCurrencyType[i] == "GemConsumable")
            {
                {
                    m_userPropertyEventHelperData.Data.m_gemsSpent += a_itembought.SoftCurrencyCost[i];
                    SaveState();
                    AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.GEMS_SPENT_COUNT, m_userPropertyEventHelperData.Data.m_gemsSpent.ToString());
                }
            }
            AnalyticsSpendVirtualCurrency(a_itembought.EditorName, a_itembought.SoftCurrencyCost[i], a_itembought.SoftCurrencyType[i]);
            UpdateItemCount(a_itembought.SoftCurrencyType[i]);
        }
        UpdateItemCount(a_itembought.ItemType);
    }

    /// <summary>
    /// Spends given by type name. The event item name is the type, a colon and the lower-cased
    /// origin name. For example, "GemConsumable" with quantity 10 adds 10 to gems spent before
    /// logging.
    /// </summary>
    public void OnConsumableGameItemSpent(string a_itemType, int a_quantity, Origin a_origin)
    {
        if (a_itemType == "GemConsumable")
        {
            m_userPropertyEventHelperData.Data.m_gemsSpent += a_quantity;
            SaveState();
            AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.GEMS_SPENT_COUNT, m_userPropertyEventHelperData.Data.m_gemsSpent.ToString());
        }

        string itemName = a_itemType + ":" + a_origin.ToString().ToLower();

        AnalyticsSpendVirtualCurrency(itemName, a_quantity, a_itemType);
        UpdateItemCount(a_itemType);
    }

    /// <summary>
    /// Event parameter keys are fixed strings; value is the spent quantity as passed.
    /// </summary>
    private void AnalyticsSpendVirtualCurrency(string a_gameItemName, int a_quantity, string a_currencyName)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("virtual_currency_name", a_currencyName);
        parameters.Add("item_name", a_gameItemName);
        parameters.Add("value", a_quantity);

        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.SPEND_VIRTUAL_CURRENCY, parameters);
    }

    private void OnNonConsumableGameItemActioned(GCNonConsumableGameItem a_nonConsumableItem, int a_quantity, GCGameItemBase a_parentItem)
    {
        AnalyticsEarnNonConsumable(a_nonConsumableItem, a_parentItem);
    }

    /// <summary>
    /// cosmetic_origin is filled only when the parent item is a RewardConsumable; otherwise it is
    /// an empty string.
    /// </summary>
    private void AnalyticsEarnNonConsumable(GCNonConsumableGameItem a_nonConsumableItem, GCGameItemBase a_parentItem)
    {
        string origin = GetItemOrigin(a_parentItem);
        string cosmeticOrigin = string.Empty;
        RewardConsumable rewardBox = a_parentItem as RewardConsumable;
        if (rewardBox != null)
        {
            cosmeticOrigin = rewardBox.Origin;
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("item_name", a_nonConsumableItem.EditorName);
        parameters.Add("item_type", a_nonConsumableItem.ItemType);
        parameters.Add("non_consumable_origin", origin);
        parameters.Add("cosmetic_origin", cosmeticOrigin);

        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.EARN_NON_CONSUMABLE, parameters);
    }

    /// <summary>
    /// Type names must match exactly. Token types report their owned count under the level
    /// properties, and any other type is ignored.
    /// </summary>
    private void UpdateItemCount(string a_itemType)
    {
        switch (a_itemType)
        {
            case "GemConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.CURRENT_GEMS, m_gameItemConfig.GetNumConsumableOwned<GemConsumable>().ToString()); break;
            case "GoldConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.CURRENT_COINS, m_gameItemConfig.GetNumConsumableOwned<GoldConsumable>().ToString()); break;
            case "TokenEngineConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.ENGINE_LEVEL, m_gameItemConfig.GetNumConsumableOwned<TokenEngineConsumable>().ToString()); break;
            case "TokenHandlingConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.HANDLING_LEVEL, m_gameItemConfig.GetNumConsumableOwned<TokenHandlingConsumable>().ToString()); break;
            case "TokenSuspensionConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.SUSPENSION_LEVEL, m_gameItemConfig.GetNumConsumableOwned<TokenSuspensionConsumable>().ToString()); break;
            case "TokenGripConsumable": AnalyticsHelper.SetUserProperty(AnalyticsHelper.BeanUserProperty.GRIP_LEVEL, m_gameItemConfig.GetNumConsumableOwned<TokenGripConsumable>().ToString()); break;
            default: break;
        }
    }

    /// <summary>
    /// The balance is refreshed before the earn event is logged.
    /// </summary>
    private void OnConsumableGameItemActioned(GCConsumableGameItem a_consumableitem, int a_quantity, GCGameItemBase a_parentitem)
    {
        UpdateItemCount(a_consumableitem.ItemType);
        AnalyticsEarnedVirtualCurrency(a_consumableitem, a_parentitem, a_quantity);
    }

    private void AnalyticsEarnedVirtualCurrency(GCConsumableGameItem a_consumableitem, GCGameItemBase a_parentItem, int a_quantity)
    {
        string origin = GetItemOrigin(a_parentItem);
        // The event value is the per-item value times the quantity; for example, a value of 50
        // with quantity 3 gives 150.
        int value = a_consumableitem.Value * a_quantity;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("virtual_currency_name", a_consumableitem.ItemType);
        parameters.Add("currency_origin", origin);
        parameters.Add("value", value);

        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.EARN_VIRTUAL_CURRENCY, parameters);
    }

    /// <summary>
    /// Returns the lower-cased current state name, plus a space and the parent's item type when a
    /// parent is given. For example, a state named "Shop" with a RewardConsumable parent gives
    /// "shop RewardConsumable". Without a state machine, the fixed label is used.
    /// </summary>
    private string GetItemOrigin(GCGameItemBase a_parentItem)
    {
        string origin = m_gameStateMachine == null ? "Null State-Restore Purchase" : m_gameStateMachine.CurrentState.ToString().ToLower();

        if (a_parentItem != null)
        {
            origin = origin + " " + a_parentItem.ItemType;
        }

        return origin;
    }
}
