/// <summary>
/// The kind of a shop entry. ShopDataItem.ShopItemType holds the number, so members keep their
/// values.
/// </summary>
public enum ShopItemType
{
    BOXES_FREE = 0,
    BOXES_LOOT = 1
}
