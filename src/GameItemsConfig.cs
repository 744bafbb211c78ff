using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PriraRen.Util;
using UnityEngine;

/// <summary>
/// The item catalogue (read from Data/items.json) and what the player owns of it (kept in
/// UserItemsData under Application.persistentDataPath). Purchases pay the item's cost, grant it
/// and everything it bundles, raise the events below and save.
/// </summary>
public class GameItemsConfig : ScriptableObject
{
    /// <summary>
    /// How an item is paid for: with the store (hard) or with owned currencies (soft).
    /// </summary>
    public enum CurrencyType
    {
        SOFT_CURRENCY,
        HARD_CURRENCY
    }

    /// <summary>
    /// Which items GetItems returns by currency type.
    /// </summary>
    public enum CurrencyTypeFilter
    {
        ALL,
        SOFT_CURRENCY,
        HARD_CURRENCY
    }

    /// <summary>
    /// A named list of catalogue items, as a shop tab shows them.
    /// </summary>
    [Serializable]
    public class ShopConfig
    {
        public string m_configID;
        public List<string> m_itemIDs = new List<string>();
    }

    private const string c_catalogueFileName = "items.json";
    private const string c_userItemsFileName = "UserItemsData";

    private List<GCGameItemBase> m_items = new List<GCGameItemBase>();
    private List<ShopConfig> m_shopConfigs = new List<ShopConfig>();
    private DataFactory<UserItemsData> m_userItemsData;
    private Dictionary<Type, Action<GCNonConsumableGameItem>> m_newItemOwnedCallbacks = new Dictionary<Type, Action<GCNonConsumableGameItem>>();

    /// <summary>
    /// Raised when the soft-currency cost of an item is paid (the item bought and its quantity),
    /// and when an amount of a consumable is spent (its item and the amount).
    /// </summary>
    public event Action<GCGameItemBase, int> OnConsumableGameItemSpent;

    /// <summary>
    /// Raised when a consumable is granted: the item, how many, and the bundle it came in (or null).
    /// </summary>
    public event Action<GCConsumableGameItem, int, GCGameItemBase> OnConsumableGameItemActioned;

    /// <summary>
    /// Raised when a non-consumable is granted: the item, 1, and the bundle it came in (or null).
    /// </summary>
    public event Action<GCNonConsumableGameItem, int, GCGameItemBase> OnNonConsumableGameItemActioned;

    /// <summary>
    /// Raised when the store has taken payment for an item: the item, how many, the store's receipt
    /// validation state and where it was bought.
    /// </summary>
    public event Action<GCGameItemBase, int, string, Origin> OnIAPGameItemPurchased;

    /// <summary>
    /// Every item of the catalogue.
    /// </summary>
    public List<GCGameItemBase> StaticItemData
    {
        get { return m_items; }
    }

    /// <summary>
    /// Reads the catalogue from Data/items.json and the owned items saved before; on a first run
    /// the player owns a_startingBoosterTokens booster tokens and nothing else. The catalogue
    /// file holds "ShopConfigs" (ShopConfig entries) and "Items": each entry names the item's
    /// class in "Class" beside the item's serialized fields.
    /// </summary>
    public void Init(int a_startingBoosterTokens)
    {
        m_items.Clear();
        m_shopConfigs.Clear();
        JObject catalogue = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", c_catalogueFileName)));
        foreach (JToken entry in catalogue["Items"])
        {
            GCGameItemBase item = (GCGameItemBase)Activator.CreateInstance(Type.GetType((string)entry["Class"], true));
            JsonUtility.FromJsonOverwrite(entry.ToString(), item);
            m_items.Add(item);
        }

        foreach (JToken entry in catalogue["ShopConfigs"])
        {
            m_shopConfigs.Add(JsonUtility.FromJson<ShopConfig>(entry.ToString()));
        }

        m_userItemsData = new DataFactory<UserItemsData>(c_userItemsFileName);
        m_userItemsData.Data.Init(m_items);
        if (m_userItemsData.IsNew)
        {
            m_userItemsData.Data.AddItemQuantity(typeof(BoosterTokenConsumable) + string.Empty, a_startingBoosterTokens);
            Save(false);
        }
    }

    #region Queries

    /// <summary>
    /// The catalogue item with ID a_itemId, or null when there is none.
    /// </summary>
    public GCGameItemBase GetItemData(string a_itemId)
    {
        return m_items.Find(t => t.ID == a_itemId);
    }

    /// <summary>
    /// The catalogue item with ID a_itemId if it is a T, else null.
    /// </summary>
    public T GetItem<T>(string a_itemId) where T : GCGameItemBase
    {
        return GetItemData(a_itemId) as T;
    }

    /// <summary>
    /// Every catalogue item of type T paid with the currency type a_filter names (ALL: any).
    /// </summary>
    public List<T> GetItems<T>(CurrencyTypeFilter a_filter) where T : GCGameItemBase
    {
        return m_items.OfType<T>().Where(t => a_filter == CurrencyTypeFilter.ALL
            || (a_filter == CurrencyTypeFilter.SOFT_CURRENCY && t.CurrencyType == CurrencyType.SOFT_CURRENCY)
            || (a_filter == CurrencyTypeFilter.HARD_CURRENCY && t.CurrencyType == CurrencyType.HARD_CURRENCY)).ToList();
    }

    /// <summary>
    /// The items of the shop list a_configId, in its order (empty for an unknown list).
    /// </summary>
    public List<GCGameItemBase> GetShopItems(string a_configId)
    {
        ShopConfig shopConfig = m_shopConfigs.Find(t => t.m_configID == a_configId);
        if (shopConfig == null)
        {
            return new List<GCGameItemBase>();
        }

        return shopConfig.m_itemIDs.Select(GetItemData).Where(t => t != null).ToList();
    }

    /// <summary>
    /// The items of type T in the shop list a_configId, in its order.
    /// </summary>
    public List<T> GetShopItems<T>(string a_configId) where T : GCGameItemBase
    {
        return GetShopItems(a_configId).OfType<T>().ToList();
    }

    /// <summary>
    /// True when the non-consumable with ID a_itemId is owned.
    /// </summary>
    public bool IsItemOwned(string a_itemId)
    {
        return m_userItemsData.Data.IsItemOwned(a_itemId);
    }

    /// <summary>
    /// True when a_item is owned.
    /// </summary>
    public bool IsItemOwned(GCNonConsumableGameItem a_item)
    {
        return IsItemOwned(a_item.ID);
    }

    /// <summary>
    /// The owned quantity of consumable class T (the gold in the wallet for GoldConsumable).
    /// </summary>
    public int GetNumConsumableOwned<T>() where T : GCConsumableGameItem
    {
        return m_userItemsData.Data.GetItemQuantity<T>();
    }

    /// <summary>
    /// How many items of non-consumable type T are owned.
    /// </summary>
    public int GetNumNonConsumableOwned<T>() where T : GCNonConsumableGameItem
    {
        return GetNonConsumableItemsOwned<T>().Count;
    }

    /// <summary>
    /// The owned items of non-consumable type T.
    /// </summary>
    public List<T> GetNonConsumableItemsOwned<T>() where T : GCNonConsumableGameItem
    {
        return m_userItemsData.Data.GetItemsOwned<T>();
    }

    /// <summary>
    /// The store's price text for hard-currency a_item (its product has the item's ID).
    /// </summary>
    public string GetIAPProductPriceString(GCGameItemBase a_item)
    {
        return IAPManager.Instance.GetProductPriceString(a_item.ID);
    }

    /// <summary>
    /// The store's price of hard-currency a_item in US dollars.
    /// </summary>
    public float GetIAPProductPriceInUSD(GCGameItemBase a_item)
    {
        return IAPManager.Instance.GetProductPriceInUSD(a_item.ID);
    }

    #endregion

    #region Purchases

    /// <summary>
    /// Buys a_quantity of a_item (see PurchaseItem).
    /// </summary>
    public void PurchaseConsumableItem(GCConsumableGameItem a_item, GCGameItemBase a_parentItem, int a_quantity, bool a_isFree = false, bool a_isSilent = false)
    {
        PurchaseItem(a_item, a_parentItem, a_quantity, a_isFree, a_isSilent, false);
    }

    /// <summary>
    /// Buys a_item (see PurchaseItem).
    /// </summary>
    public void PurchaseNonConsumableItem(GCNonConsumableGameItem a_item, GCGameItemBase a_parentItem, bool a_isFree, bool a_isSilent)
    {
        PurchaseItem(a_item, a_parentItem, 1, a_isFree, a_isSilent, false);
    }

    /// <summary>
    /// Buys a_quantity of a_item and grants it with everything it bundles (each bundled item with
    /// a_item as its parent). Unless a_isFree, the cost is paid first: a hard-currency item through
    /// the store, granted only once the store reports it paid; a soft-currency item from the owned
    /// currencies, and nothing happens when they fall short. An owned non-consumable is not bought
    /// again. a_isSilent grants without raising the granted events and new-item callbacks.
    /// a_skipSave leaves the saving to the caller.
    /// </summary>
    public void PurchaseItem(GCGameItemBase a_item, GCGameItemBase a_parentItem, int a_quantity, bool a_isFree, bool a_isSilent, bool a_skipSave)
    {
        if (!a_item.IsConsumable && IsItemOwned(a_item.ID))
        {
            return;
        }

        if (!a_isFree && a_item.CurrencyType == CurrencyType.HARD_CURRENCY)
        {
            IAPManager.Instance.PurchaseProduct(a_item.ID, (a_isPaid, a_receiptValidationState) =>
            {
                if (a_isPaid)
                {
                    GrantItem(a_item, a_parentItem, a_quantity, a_isSilent);
                    if (!a_skipSave)
                    {
                        m_userItemsData.Save(false);
                    }

                    if (OnIAPGameItemPurchased != null)
                    {
                        OnIAPGameItemPurchased(a_item, a_quantity, a_receiptValidationState, Origin.PURCHASE_IAP);
                    }
                }
            });
            return;
        }

        if (!a_isFree && !PaySoftCurrencyCost(a_item, a_quantity))
        {
            return;
        }

        GrantItem(a_item, a_parentItem, a_quantity, a_isSilent);
        if (!a_skipSave)
        {
            m_userItemsData.Save(false);
        }
    }

    /// <summary>
    /// Takes a_amount of a_item's consumable class from the owned quantity and raises
    /// OnConsumableGameItemSpent; false, and nothing taken, when less is owned. The caller saves.
    /// </summary>
    public bool SpendConsumableItem(GCConsumableGameItem a_item, int a_amount)
    {
        if (m_userItemsData.Data.GetItemQuantity(a_item.ItemType) < a_amount)
        {
            return false;
        }

        m_userItemsData.Data.AddItemQuantity(a_item.ItemType, -a_amount);
        if (OnConsumableGameItemSpent != null)
        {
            OnConsumableGameItemSpent(a_item, a_amount);
        }

        return true;
    }

    /// <summary>
    /// Calls a_callback with each item of type T that becomes owned from now on.
    /// </summary>
    public void RegisterOnNewItemOwnedCallback<T>(Action<GCNonConsumableGameItem> a_callback) where T : GCNonConsumableGameItem
    {
        Action<GCNonConsumableGameItem> callbacks;
        m_newItemOwnedCallbacks.TryGetValue(typeof(T), out callbacks);
        m_newItemOwnedCallbacks[typeof(T)] = callbacks + a_callback;
    }

    #endregion

    #region Persistence

    /// <summary>
    /// What the player owns.
    /// </summary>
    public UserItemsData GetData()
    {
        return m_userItemsData.Data;
    }

    /// <summary>
    /// Replaces what the player owns with a_data (kept once Save is called).
    /// </summary>
    public void SetData(UserItemsData a_data)
    {
        a_data.Init(m_items);
        m_userItemsData.Data = a_data;
    }

    /// <summary>
    /// Writes what the player owns to its file, indented when a_prettyPrint is true.
    /// </summary>
    public void Save(bool a_prettyPrint)
    {
        m_userItemsData.Save(a_prettyPrint);
    }

    #endregion

    /// <summary>
    /// Pays a_quantity times each soft-currency cost of a_item from the owned quantities, raising
    /// OnConsumableGameItemSpent; false, and nothing paid, when any currency falls short.
    /// </summary>
    private bool PaySoftCurrencyCost(GCGameItemBase a_item, int a_quantity)
    {
        for (int i = 0; i < a_item.SoftCurrencyType.Count; i++)
        {
            if (m_userItemsData.Data.GetItemQuantity(a_item.SoftCurrencyType[i]) < a_item.SoftCurrencyCost[i] * a_quantity)
            {
                return false;
            }
        }

        for (int i = 0; i < a_item.SoftCurrencyType.Count; i++)
        {
            m_userItemsData.Data.AddItemQuantity(a_item.SoftCurrencyType[i], -a_item.SoftCurrencyCost[i] * a_quantity);
        }

        if (a_item.SoftCurrencyType.Count > 0 && OnConsumableGameItemSpent != null)
        {
            OnConsumableGameItemSpent(a_item, a_quantity);
        }

        return true;
    }

    /// <summary>
    /// Adds a_quantity of a_item (a consumable's Value per item; a non-consumable becomes owned),
    /// then grants each item it bundles with a_item as their parent.
    /// </summary>
    private void GrantItem(GCGameItemBase a_item, GCGameItemBase a_parentItem, int a_quantity, bool a_isSilent)
    {
        GCConsumableGameItem consumable = a_item as GCConsumableGameItem;
        if (consumable != null)
        {
            m_userItemsData.Data.AddItemQuantity(consumable.ItemType, consumable.Value * a_quantity);
            if (!a_isSilent && OnConsumableGameItemActioned != null)
            {
                OnConsumableGameItemActioned(consumable, a_quantity, a_parentItem);
            }
        }
        else if (!IsItemOwned(a_item.ID))
        {
            GCNonConsumableGameItem nonConsumable = (GCNonConsumableGameItem)a_item;
            m_userItemsData.Data.AddOwnedItem(nonConsumable.ID);
            if (!a_isSilent)
            {
                if (OnNonConsumableGameItemActioned != null)
                {
                    OnNonConsumableGameItemActioned(nonConsumable, 1, a_parentItem);
                }

                foreach (KeyValuePair<Type, Action<GCNonConsumableGameItem>> callbacks in m_newItemOwnedCallbacks.ToList())
                {
                    if (callbacks.Key.IsInstanceOfType(nonConsumable))
                    {
                        callbacks.Value(nonConsumable);
                    }
                }
            }
        }

        foreach (GCGameItemBase.BundledItemData bundledItemData in a_item.BundleItemsData)
        {
            GCGameItemBase bundledItem = GetItemData(bundledItemData.ItemID);
            if (bundledItem != null)
            {
                GrantItem(bundledItem, a_item, a_quantity, a_isSilent);
            }
        }
    }
}
