using System;

/// <summary>
/// A level reward that gives a catalogue item.
/// </summary>
[Serializable]
public class DefaultIncrementalLevelReward : AbstractLevelReward
{
    /// <summary>
    /// The item given on reaching the level.
    /// </summary>
    public GCGameItemReference GameItemReference;
}
