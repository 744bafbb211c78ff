/// <summary>
/// How rare a cosmetic item is. NONE matches every rarity where a filter is asked for.
/// </summary>
public enum Rarity
{
    NONE,
    COMMON,
    RARE,
    EPIC
}
