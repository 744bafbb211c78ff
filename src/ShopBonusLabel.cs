/// <summary>
/// The banner shown on a shop entry. ShopDataItem.ShopBonusLabel holds the number, so members keep
/// their values; NONE (0) shows no banner.
/// </summary>
public enum ShopBonusLabel
{
    NONE = 0,
    BEST_VALUE = 1,
    POPULAR = 2
}
