using System.Collections.Generic;

/// <summary>
/// What the VIP reward track shows: the player's level and VIP state, and the rewards of each
/// track by level.
/// </summary>
public class VipRewardUIDataContainer
{
    /// <summary>
    /// The player's level.
    /// </summary>
    public int CurrentLevel;

    /// <summary>
    /// True when the player owns the VIP pass.
    /// </summary>
    public bool IsVip;

    /// <summary>
    /// The highest reward level on the track (0 until a reward is added).
    /// </summary>
    public int LevelCount;

    /// <summary>
    /// The free track's rewards by level.
    /// </summary>
    public SortedDictionary<int, VipRewardUIDataItem> FreeRewards = new SortedDictionary<int, VipRewardUIDataItem>();

    /// <summary>
    /// The VIP track's rewards by level.
    /// </summary>
    public SortedDictionary<int, VipRewardUIDataItem> VipRewards = new SortedDictionary<int, VipRewardUIDataItem>();

    /// <summary>
    /// The depots by level; each closes a section of the track.
    /// </summary>
    public SortedDictionary<int, VipRewardUIDataItem> DepotRewards = new SortedDictionary<int, VipRewardUIDataItem>();
}
