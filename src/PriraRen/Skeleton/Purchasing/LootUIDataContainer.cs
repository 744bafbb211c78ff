using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.Skeleton.Purchasing
{
    /// <summary>
    /// What the loot box screen shows for one opened box: the box's sprites, whether one item is
    /// unlocked by an advert, and the rolled items.
    /// </summary>
    public class LootUIDataContainer
    {
        /// <summary>
        /// The box before it opens.
        /// </summary>
        public Sprite ClosedBoxSprite;

        /// <summary>
        /// The box once open.
        /// </summary>
        public Sprite OpenBoxSprite;

        /// <summary>
        /// True when one rolled item is unlocked by watching an advert.
        /// </summary>
        public bool HasAd;

        /// <summary>
        /// The rolled items, in roll order.
        /// </summary>
        public List<LootUIDataItem> DataItems;
    }
}
