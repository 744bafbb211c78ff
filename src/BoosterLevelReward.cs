using System;

/// <summary>
/// A level reward that unlocks a booster for the booster machine.
/// </summary>
[Serializable]
public class BoosterLevelReward : AbstractLevelReward
{
    /// <summary>
    /// The booster unlocked on reaching the level.
    /// </summary>
    public BoosterType BoosterType;
}
