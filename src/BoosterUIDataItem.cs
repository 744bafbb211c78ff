/// <summary>
/// One booster as the booster machine shows it: its type, whether the player already holds one,
/// and the consumable that crafting it grants.
/// </summary>
public class BoosterUIDataItem
{
    /// <summary>
    /// What crafting the booster records and grants: the booster's value for the run and its
    /// catalogue item.
    /// </summary>
    public class BoosterConsumable
    {
        /// <summary>
        /// The booster's value for the run: its duration in seconds.
        /// </summary>
        public float Value;

        /// <summary>
        /// The booster's consumable item in the catalogue.
        /// </summary>
        public GCConsumableGameItem Item;
    }

    /// <summary>
    /// The booster this item shows.
    /// </summary>
    public BoosterType Type;

    /// <summary>
    /// True when the player owns at least one of the booster's consumable.
    /// </summary>
    public bool IsEquipped;

    /// <summary>
    /// The value and item that crafting this booster records and grants.
    /// </summary>
    public BoosterConsumable Consumable;
}
