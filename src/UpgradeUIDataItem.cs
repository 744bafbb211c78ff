using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the upgrades panel shows for the next level-up.
/// </summary>
public class UpgradeUIDataItem
{
    /// <summary>
    /// Tokens owned, in the order engine, handling, suspension, grip.
    /// </summary>
    public List<int> TokensOwned;

    /// <summary>
    /// Tokens of each type the level-up takes.
    /// </summary>
    public int TokenCostPerType;

    /// <summary>
    /// Gems the level-up gives.
    /// </summary>
    public int LevelUpGemReward;

    /// <summary>
    /// The item the level-up gives, or null when it gives none.
    /// </summary>
    public GCGameItemReference LevelUpRewardItem;

    /// <summary>
    /// Gold owned.
    /// </summary>
    public int GoldOwned;

    /// <summary>
    /// Gold the level-up takes.
    /// </summary>
    public int GoldCost;

    /// <summary>
    /// The level the level-up reaches.
    /// </summary>
    public int UnlockLevel;

    /// <summary>
    /// True when the player has every token and the gold the level-up takes.
    /// </summary>
    public bool IsUpgradeReady;

    /// <summary>
    /// The upgrade button's sprite.
    /// </summary>
    public Sprite ButtonSprite;

    /// <summary>
    /// The gem price of a Mechanic's Toolbox.
    /// </summary>
    public int LootGemCost;

    /// <summary>
    /// Gems the level-up gives beyond what its button text shows.
    /// </summary>
    public int ExtraGemAmount;

    /// <summary>
    /// The upgrade button's top line.
    /// </summary>
    public string TopButtonText;

    /// <summary>
    /// The upgrade button's bottom line.
    /// </summary>
    public string BottomButtonText;

    /// <summary>
    /// The toolbox button's sprite.
    /// </summary>
    public Sprite ToolboxButtonSprite;

    /// <summary>
    /// The paintbox button's sprite.
    /// </summary>
    public Sprite PaintboxButtonSprite;
}
