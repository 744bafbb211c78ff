/*
 * Builds lists of ShopUIDataItem display records for shop sections: offer bundles, unowned
 * non-consumables, gem and coin packs, and loot items. Each builder pairs a game-config item with
 * its ShopDataItem entry. The entry is found by item ID in a dictionary that GetShopDataItems
 * builds once and then caches on this component. Prices come either from the config's IAP price
 * string or from the first soft-currency cost, and SetBundleContentAmounts unpacks bundle
 * contents. A config item with no ShopDataItem of the same ID makes the dictionary lookup throw
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUIItemBuilder : MonoBehaviour
{
    
    /// <summary>
    /// Built from the first ShopDataItems list passed to any builder method; later calls reuse it
    /// even if they pass a different ShopData.
    /// </summary>
    private Dictionary<string, ShopDataItem> m_shopDataItems = null; //{ string key = prefab ID, ShopDataItem shopDataItem }

    /// <summary>
    /// Returns one entry per bundle in the fixed order starter, spender, VIP, with no ownership
    /// check.
    /// </summary>
    public List<ShopUIDataItem> GetOfferItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
    {
        List<ShopUIDataItem> shopUIDataItems = new List<ShopUIDataItem>();

        List<GCGameItemReference> shopItems = new List<GCGameItemReference>();
        shopItems.Add(a_gameConfigService.GameConfig.StarterBundle);
        shopItems.Add(a_gameConfigService.GameConfig.SpenderBundle);
        shopItems.Add(a_gameConfigService.GameConfig.VIPBundle);

        Dictionary<string, ShopDataItem> shopDataItems = GetShopDataItems(a_shopData.ShopDataItems);

        for (int i = 0; i < shopItems.Count; i++)
        {
            // Throws KeyNotFoundException if the bundle's item ID has no ShopDataItem entry.
            ShopDataItem shopDataItem = shopDataItems[shopItems[i].m_itemID];
            GCGameItemBase bundle = a_gameConfigService.GameItemConfig.GetItemData(shopItems[i].m_itemID);
            ShopUIDataItem shopUIItem = new ShopUIDataItem();
            shopUIItem.GCGameItem = bundle;
            shopUIItem.ShopItemType = (ShopItemType)shopDataItem.ShopItemType;
            shopUIItem.Icon = shopDataItem.Icon;
            shopUIItem.Title = bundle.Name;
            // The price is read through a_shopData.GameConfigManager, not through the
            // a_gameConfigService used for the item data above.
            shopUIItem.Cost = a_shopData.GameConfigManager.GameItemConfig.GetIAPProductPriceString(bundle);
            
            // Each bundle is expected to be an IAPConsumable; otherwise the as-cast gives null and
            // reading m_discount throws. A positive discount such as 20 is formatted into
            // DiscountPercent, while 0 leaves Discount at its default.
            if ((bundle as IAPConsumable).m_discount > 0)
            {
                shopUIItem.Discount = string.Format(a_localisationData.DiscountPercent, (bundle as IAPConsumable).m_discount);
            }

            shopUIItem.SpriteName = shopDataItem.SpriteName;

            // Fills the per-currency amount fields from what the bundle contains.
            SetBundleContentAmounts(a_shopData.GameConfigManager, shopUIItem, bundle);
            shopUIDataItems.Add(shopUIItem);
        }

        return shopUIDataItems;
    }

    /// <summary>
    /// Lists remove-ads and then the VIP pass, leaving out any already owned, so the result has
    /// zero, one or two entries.
    /// </summary>
    public List<ShopUIDataItem> GetNonConsumableItems(ShopData a_shopData, GameConfigService a_gameConfigService, LocalisationData a_localisationData)
    {
        List<ShopUIDataItem> shopUIDataItems = new List<ShopUIDataItem>();

        Dictionary<string, ShopDataItem> shopDataItems = GetShopDataItems(a_shopData.ShopDataItems);

        ShopDataItem shopDataItem;
        GCGameItemBase nonConsumableBase;

        List<string> shopItems = new List<string>();

        string removeAdsPrefabID = a_gameConfigService.GameConfig.NonConsumables.RemoveAds.m_itemID;
        if (!a_gameConfigService.GameItemConfig.IsItemOwned(removeAdsPrefabID))
        {
            shopItems.Add(removeAdsPrefabID);
        }

        string vipPrefabID = a_gameConfigService.GameConfig.NonConsumables.VipPass.m_itemID;
        if (!a_gameConfigService.GameItemConfig.IsItemOwned(vipPrefabID))
        {
            shopItems.Add(vipPrefabID);
        }

        for (int i = 0; i < shopItems.Count; i++)
        {
            shopDataItem = shopDataItems[shopItems[i]];
            nonConsumableBase = a_gameConfigService.GameItemConfig.GetItemData(shopItems[i]);

            ShopUIDataItem shopUIItem = new ShopUIDataItem();
            shopUIItem.GCGameItem = nonConsumableBase;
            shopUIItem.ShopItemType = (ShopItemType)shopDataItem.ShopItemType;
            shopUIItem.Icon = shopDataItem.Icon;
            shopUIItem.Title = nonConsumableBase.Name;
            shopUIItem.Cost = a_shopData.GameConfigManager.GameItemConfig.GetIAPProductPriceString(nonConsumableBase);
            // Unlike offers, non-consumables carry a description and no discount or content
            // amounts.
            shopUIItem.Description = nonConsumableBase.Description;
            shopUIItem.SpriteName = shopDataItem.SpriteName;

            shopUIDataItems.Add(shopUIItem);
        }

        return shopUIDataItems;
    }

    //  GEMS
    public List<ShopUIDataItem> GetGemItems(ShopData a_shopData, LocalisationData a_localisationData)
    {
        // Differs from GetCoinItems only in the config ID passed to GetShopItems.
        string gemsConfigID = a_shopData.GameConfigManager.GameConfigData.GemItems.m_configID;
        return GetShopItems(a_shopData, a_localisationData, gemsConfigID);
    }

    //  COINS
    public List<ShopUIDataItem> GetCoinItems(ShopData a_shopData, LocalisationData a_localisationData)
    {
        // Differs from GetGemItems only in the config ID passed to GetShopItems.
        string coinsConfigID = a_shopData.GameConfigManager.GameConfigData.CoinItems.m_configID;
        return GetShopItems(a_shopData, a_localisationData, coinsConfigID);
    }

    //  GENERIC SHOP ITEMS
    private List<ShopUIDataItem> GetShopItems(ShopData a_shopData, LocalisationData a_localisationData, string a_configID)
    {
        // Turns every item of the config ID into one entry, in the order that GetShopItems returns
        // them.
        List<ShopUIDataItem> shopUIDataItems = new List<ShopUIDataItem>();

        Dictionary<string, ShopDataItem> shopDataItems = GetShopDataItems(a_shopData.ShopDataItems);
        List<GCGameItemBase> shopItems = a_shopData.GameConfigManager.GameItemConfig.GetShopItems(a_configID);

        for (int i = 0; i < shopItems.Count; i++)
        {
            ShopDataItem shopDataItem = shopDataItems[shopItems[i].ID];

            ShopUIDataItem shopUIItem = new ShopUIDataItem();
            shopUIItem.GCGameItem = shopItems[i];
            shopUIItem.ShopItemType = (ShopItemType)shopDataItem.ShopItemType;
            shopUIItem.Icon = shopDataItem.Icon;
            shopUIItem.SpriteName = shopDataItem.SpriteName;

            // The stored label number is cast to ShopBonusLabel and mapped to localised banner
            // text; NONE and any unlisted value give an empty title.
            switch ((ShopBonusLabel)shopDataItem.ShopBonusLabel)
            {
                case ShopBonusLabel.NONE:
                    shopUIItem.BannerTitle = string.Empty;
                    break;
                case ShopBonusLabel.BEST_VALUE:
                    shopUIItem.BannerTitle = a_localisationData.BestValue;
                    break;
                case ShopBonusLabel.POPULAR:
                    shopUIItem.BannerTitle = a_localisationData.MostPopular;
                    break;
                default:
                    shopUIItem.BannerTitle = string.Empty;
                    break;
            }
            // The bonus value is copied for every label, including NONE.
            shopUIItem.BannerValue = shopDataItem.BonusLabelValue;

            // Each item is expected to be a GCConsumableGameItem; otherwise gemStoreEntry is null
            // and reading Value throws in either branch.
            GCConsumableGameItem gemStoreEntry = shopItems[i] as GCConsumableGameItem;
            // Hard-currency items show the store price and also fill GemsAmount. Soft-currency
            // items show their first soft cost with the CoinsValue text. Any other currency type
            // leaves Cost and Description unset.
            if (shopItems[i].CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
            {
                shopUIItem.Cost = a_shopData.GameConfigManager.GameItemConfig.GetIAPProductPriceString(shopItems[i]);
                shopUIItem.Description = string.Format(a_localisationData.Gems, gemStoreEntry.Value);
                shopUIItem.GemsAmount = gemStoreEntry.Value;
            }
            else if (shopItems[i].CurrencyType == GameItemsConfig.CurrencyType.SOFT_CURRENCY)
            {
                // Only the first SoftCurrencyCost entry is shown; an empty cost list makes the
                // index throw.
                shopUIItem.Cost = shopItems[i].SoftCurrencyCost[0].ToString();
                shopUIItem.Description = string.Format(a_localisationData.CoinsValue, gemStoreEntry.Value);
            }

            shopUIDataItems.Add(shopUIItem);
        }

        return shopUIDataItems;
    }

    //  LOOT
    public List<ShopUIDataItem> GetLootItems(ShopData a_shopData, LocalisationData a_localisationData, LootTableDataAsset a_lootTableDataAsset)
    {
        // The cost text depends on the ShopItemType from ShopDataItem, not on the item's currency
        // type.
        List<ShopUIDataItem> shopUIDataItems = new List<ShopUIDataItem>();

        Dictionary<string, ShopDataItem> shopDataItems = GetShopDataItems(a_shopData.ShopDataItems);
        ElveDorGameConfig gameConfig = a_shopData.GameConfigManager.GameConfigData;
        List<GCGameItemBase> shopItems = a_shopData.GameConfigManager.GameItemConfig.GetShopItems(gameConfig.LootItems.m_configID);

        for (int i = 0; i < shopItems.Count; i++)
        {
            ShopDataItem shopDataItem = shopDataItems[shopItems[i].ID];

            ShopUIDataItem shopUIItem = new ShopUIDataItem();
            shopUIItem.GCGameItem = shopItems[i];
            shopUIItem.Icon = shopDataItem.Icon;
            shopUIItem.ShopItemType = (ShopItemType)shopDataItem.ShopItemType;

            // Free boxes show the watch-ad text, paid loot boxes show their first soft-currency
            // cost, and any other type shows no cost.
            switch (shopUIItem.ShopItemType)
            {
                case ShopItemType.BOXES_FREE:
                    shopUIItem.Cost = a_localisationData.WatchAd;
                    break;
                case ShopItemType.BOXES_LOOT:
                    // The direct cast throws InvalidCastException if an item marked BOXES_LOOT is
                    // not a LootBoxConsumable.
                    LootBoxConsumable prefabItem = (LootBoxConsumable)shopItems[i];
                    shopUIItem.Cost = prefabItem.SoftCurrencyCost[0].ToString();
                    break;
                default:
                    shopUIItem.Cost = string.Empty;
                    break;
            }

            shopUIItem.Description = shopItems[i].Description;

            shopUIDataItems.Add(shopUIItem);
        }

        return shopUIDataItems;
    }

    private Dictionary<string, ShopDataItem> GetShopDataItems(List<ShopDataItem> a_shopDataItems)
    {
        // Built only once per component. Duplicate IDs make Add throw ArgumentException and leave
        // the cache partly filled, and later calls return that partial cache.
        if (m_shopDataItems == null)
        {
            m_shopDataItems = new Dictionary<string, ShopDataItem>();
            foreach (ShopDataItem shopDataItem in a_shopDataItems)
            {
                m_shopDataItems.Add(shopDataItem.ID, shopDataItem);
            }
        }

        return m_shopDataItems;
    }


    /// <summary>
    /// For each item in the bundle, looks up its config data and writes its Value into the amount
    /// field that matches its concrete type.
    /// </summary>
    private void SetBundleContentAmounts(ElveDorGameConfigManager a_gameConfigRef, ShopUIDataItem a_shopUIDataItem, GCGameItemBase a_gameItemBase)
    {
        List<GCGameItemBase.BundledItemData> bundles = a_gameItemBase.BundleItemsData;

        foreach (GCGameItemBase.BundledItemData eachBundle in bundles)
        {
            GCGameItemBase itemData = a_gameConfigRef.GameItemConfig.GetItemData(eachBundle.ItemID);
            // The checks run in this order and stop at the first match. If two bundled items match
            // the same type, the later one overwrites the amount instead of adding to it. Items
            // matching none of the types are ignored.
            if (itemData is TokenHandlingConsumable)
            {
                GCConsumableGameItem tokenPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.HandlingTokenAmount = tokenPrefab.Value;
            }
            else if (itemData is TokenGripConsumable)
            {
                GCConsumableGameItem tokenPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.GripTokenAmount = tokenPrefab.Value;
            }
            else if (itemData is TokenEngineConsumable)
            {
                GCConsumableGameItem tokenPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.EngineTokenAmount = tokenPrefab.Value;
            }
            else if (itemData is TokenSuspensionConsumable)
            {
                GCConsumableGameItem tokenPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.SuspensionTokenAmount = tokenPrefab.Value;
            }
            else if (itemData is GoldConsumable)
            {
                GCConsumableGameItem goldPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.GoldAmount = goldPrefab.Value;
            }
            else if (itemData is GemConsumable)
            {
                GCConsumableGameItem gemPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.GemsAmount = gemPrefab.Value;
            }
            else if (itemData is BoosterTokenConsumable)
            {
                GCConsumableGameItem boosterPrefab = itemData as GCConsumableGameItem;
                a_shopUIDataItem.BoostersTokenAmount = boosterPrefab.Value;
            }
        }
    }
}
