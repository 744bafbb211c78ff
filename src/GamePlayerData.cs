using System;
using System.Collections.Generic;
using Normeno.SDK.Argo.Models;

/// <summary>
/// The player's saved progress (kept by GamePlayerService).
/// </summary>
[Serializable]
public class GamePlayerData : BaseModel
{
    /// <summary>
    /// The player's level; a new player is at level 1.
    /// </summary>
    public int PlayerLevel = 1;

    /// <summary>
    /// Whether the booster token refill timer runs, and when it started (a file time).
    /// </summary>
    public bool BoosterTokenTimerEnabled;
    public long BoosterTokenStartTime;

    /// <summary>
    /// The levels at which the rating prompt shows, and for each whether it has shown.
    /// </summary>
    public int[] RatingPromptLevels = new int[0];
    public bool[] RatingPopupBools = new bool[0];

    /// <summary>
    /// The lost-package challenge's state (a LockState value) and when its lock started (a UTC
    /// file time).
    /// </summary>
    public int LostBoxChallengeState;
    public long LostBoxChallengeLockStartTime;

    /// <summary>
    /// The order board's slots and how often each work order was used.
    /// </summary>
    public List<PlayerSlotData> SlotData = new List<PlayerSlotData>();
    public List<WorkOrderRecord> WorkOrderRecords = new List<WorkOrderRecord>();

    /// <summary>
    /// Completed runs left before the next special package.
    /// </summary>
    public int SpecialPackageCounter;
}
