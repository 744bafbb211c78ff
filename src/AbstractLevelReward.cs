using System;
using System.Collections.Generic;

/// <summary>
/// What reaching one player level costs and gives. The costs are what the upgrade to this level
/// takes; the texts are shown on the upgrade button.
/// </summary>
[Serializable]
public abstract class AbstractLevelReward
{
    /// <summary>
    /// The player level this reward belongs to.
    /// </summary>
    public int Level;

    /// <summary>
    /// Tokens of each type (engine, handling, suspension, grip) the upgrade to this level takes.
    /// </summary>
    public int TokenCostPerType;

    /// <summary>
    /// Gold the upgrade to this level takes.
    /// </summary>
    public int CoinCost;

    /// <summary>
    /// Gems given on reaching this level.
    /// </summary>
    public int GemReward;

    /// <summary>
    /// The asset name of the upgrade button's sprite.
    /// </summary>
    public string ButtonSpriteName;

    /// <summary>
    /// The button text once the upgrade is ready ({0} is the gem reward for a GemLevelReward).
    /// </summary>
    public string UnlockedText;

    /// <summary>
    /// The button text while the upgrade is not ready ({0} is the gem reward for a
    /// GemLevelReward).
    /// </summary>
    public string UnlocksAtText;

    /// <summary>
    /// The environments that open on reaching this level.
    /// </summary>
    public List<EnvironmentType> UnlockedEnvironments = new List<EnvironmentType>();
}
