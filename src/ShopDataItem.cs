using System;
using UnityEngine;

/// <summary>
/// How the shop shows one catalogue item (matched by ID). ShopItemType and ShopBonusLabel hold the
/// numbers of those enums: box entries hold BOXES_FREE (0) or BOXES_LOOT (1), other entries -1, a
/// kind the shop does not switch on.
/// </summary>
[Serializable]
public class ShopDataItem
{
    /// <summary>
    /// The catalogue item's ID.
    /// </summary>
    public string ID;

    /// <summary>
    /// The entry's kind, as a ShopItemType number.
    /// </summary>
    public int ShopItemType;

    /// <summary>
    /// The entry's icon.
    /// </summary>
    public Sprite Icon;

    /// <summary>
    /// The asset name of the entry's sprite.
    /// </summary>
    public string SpriteName;

    /// <summary>
    /// The entry's banner, as a ShopBonusLabel number.
    /// </summary>
    public int ShopBonusLabel;

    /// <summary>
    /// The value shown on the banner.
    /// </summary>
    public string BonusLabelValue;
}
