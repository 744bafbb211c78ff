/// <summary>
/// The part of the vehicle a cosmetic item changes. NONE matches every type where a filter is
/// asked for.
/// </summary>
public enum CosmeticType
{
    NONE,
    SKINS,
    TOPPERS,
    TRAILS,
    WHEELS
}
