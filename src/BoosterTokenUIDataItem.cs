/// <summary>
/// What the booster token widget shows.
/// </summary>
public class BoosterTokenUIDataItem
{
    /// <summary>
    /// The booster tokens the player owns.
    /// </summary>
    public int NumTokens;

    /// <summary>
    /// The time left until the next token, or the "full" text when the tokens are at the maximum.
    /// </summary>
    public string RemainingTime;

    /// <summary>
    /// True when the tokens are at the maximum and no refill is running.
    /// </summary>
    public bool IsFull;
}
