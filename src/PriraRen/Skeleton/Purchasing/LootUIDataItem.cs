namespace PriraRen.Skeleton.Purchasing
{
    /// <summary>
    /// One rolled item as the loot box screen shows it.
    /// </summary>
    public class LootUIDataItem
    {
        /// <summary>
        /// The catalogue item rolled.
        /// </summary>
        public GCGameItemBase Item;

        /// <summary>
        /// The item's name.
        /// </summary>
        public string Name;

        /// <summary>
        /// How many the item gives: a consumable's value, 1 for a non-consumable.
        /// </summary>
        public int Amount;

        /// <summary>
        /// True when the item is unlocked by watching an advert.
        /// </summary>
        public bool HasAd;
    }
}
