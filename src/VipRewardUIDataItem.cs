using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward of one track at one level: what it is and the reward items it holds.
/// </summary>
public class VipRewardUIDataItem
{
    /// <summary>
    /// One reward item of a level's reward.
    /// </summary>
    public class RewardItem
    {
        /// <summary>
        /// The reward's catalogue item; owning it means the reward is claimed.
        /// </summary>
        public VipRewardNonConsumable VipRewardItem;

        /// <summary>
        /// The reward's icons: [0] the reward icon, [1] a depot's blueprint.
        /// </summary>
        public List<Sprite> IconImages = new List<Sprite>();

        /// <summary>
        /// True when the reward has been claimed.
        /// </summary>
        public bool IsClaimed;

        /// <summary>
        /// The ID of the item the reward gives.
        /// </summary>
        public string ItemID;

        /// <summary>
        /// The item the reward gives, or null when it gives none.
        /// </summary>
        public GCGameItemBase ItemBase;

        /// <summary>
        /// The item type (class name) of the item the reward gives.
        /// </summary>
        public string ItemType;

        /// <summary>
        /// How many the reward gives.
        /// </summary>
        public int Amount;
    }

    /// <summary>
    /// The track the reward sits on.
    /// </summary>
    public EVipRewardType Type;

    /// <summary>
    /// The level the reward belongs to.
    /// </summary>
    public int Level;

    /// <summary>
    /// The reward's name.
    /// </summary>
    public string Name;

    /// <summary>
    /// The reward items of this track at this level.
    /// </summary>
    public List<VipRewardUIDataItem.RewardItem> RewardItems = new List<VipRewardUIDataItem.RewardItem>();
}
