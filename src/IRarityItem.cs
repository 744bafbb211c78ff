/// <summary>
/// An item with a rarity.
/// </summary>
public interface IRarityItem
{
    /// <summary>
    /// How rare the item is.
    /// </summary>
    Rarity Rarity { get; }
}
