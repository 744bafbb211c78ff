using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The numbers that balance the game (shipped as Data/balance.json; an asset bundle may override
/// them through ConfigDataResolver).
/// </summary>
public class GameBalanceData : ScriptableObject
{
    [Header("Boosters")]
    public float MonsterMiniDurationSeconds;
    public float JumpDurationSeconds;
    public float JumpForce;
    public float GlideGravity;
    public float GlideDurationSeconds;
    public float StackFreezeDurationSeconds;
    public float TurboBoostDurationSeconds;
    public float TurboBoostForce;
    public float BalloonStackDurationSeconds;

    [Header("Booster machine")]
    public int GemCostToPurchasePowerup;
    public int TokenCostToPurchasePowerup;
    public int AdvertCostToPurchasePowerup;
    public int ShowPowerUpsLevel;

    [Header("Booster tokens")]
    public int StartingBoosterTokens;
    /// <summary>
    /// Most booster tokens a player holds (the same number as GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS).
    /// </summary>
    public int MaxBoosterTokens;
    /// <summary>
    /// Time until the next booster token, in file-time ticks (100 ns), the unit of the start time
    /// it is measured from.
    /// </summary>
    public long TimeTillNewBoosterToken;
    public int GemCostToSavePowerups;
    public int AdvertCostToSavePowerups;

    [Header("Order board")]
    public int TimeToWaitTillNewWorkOrderInSeconds;
    public int GemCostToSkipTimer;
    public int AdvertCostToSkipTimer;
    /// <summary>
    /// Data for the order board's timer display.
    /// </summary>
    public List<float> OrderboardTimerUIData = new List<float>();

    [Header("Lost package challenge")]
    public int LostBoxChallengeAmount;
    public int LostBoxChallengeUnlockTimeSeconds;
    /// <summary>
    /// Chance of a lost package in a level, as a fraction from 0 to 1.
    /// </summary>
    public float LostBoxChallengeSpawnChancePercentage;

    [Header("Loot")]
    public int ShopLootboxUnlockTimeMinutes;
    public float LootboxModifiedWeightingStrength;

    [Header("Special packages")]
    public int SpecialPackageCompletedRunCount;
}
