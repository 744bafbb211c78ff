using UnityEngine;

/// <summary>
/// One entry of a shop tab as the shop shows it.
/// </summary>
public class ShopUIDataItem
{
    /// <summary>
    /// The catalogue item sold.
    /// </summary>
    public GCGameItemBase GCGameItem;

    /// <summary>
    /// The entry's kind.
    /// </summary>
    public ShopItemType ShopItemType;

    /// <summary>
    /// The entry's icon.
    /// </summary>
    public Sprite Icon;

    /// <summary>
    /// The item's name.
    /// </summary>
    public string Title;

    /// <summary>
    /// The price text: a store price, a soft-currency amount or the "watch ad" text.
    /// </summary>
    public string Cost;

    /// <summary>
    /// The discount text, unset when there is no discount.
    /// </summary>
    public string Discount;

    /// <summary>
    /// The asset name of the entry's sprite.
    /// </summary>
    public string SpriteName;

    /// <summary>
    /// The entry's description.
    /// </summary>
    public string Description;

    /// <summary>
    /// The banner's title, empty for no banner.
    /// </summary>
    public string BannerTitle;

    /// <summary>
    /// The value shown on the banner.
    /// </summary>
    public string BannerValue;

    /// <summary>
    /// Gems the item gives.
    /// </summary>
    public int GemsAmount;

    /// <summary>
    /// Handling tokens the item gives.
    /// </summary>
    public int HandlingTokenAmount;

    /// <summary>
    /// Grip tokens the item gives.
    /// </summary>
    public int GripTokenAmount;

    /// <summary>
    /// Engine tokens the item gives.
    /// </summary>
    public int EngineTokenAmount;

    /// <summary>
    /// Suspension tokens the item gives.
    /// </summary>
    public int SuspensionTokenAmount;

    /// <summary>
    /// Gold the item gives.
    /// </summary>
    public int GoldAmount;

    /// <summary>
    /// Booster tokens the item gives.
    /// </summary>
    public int BoostersTokenAmount;
}
