using UnityEngine;

/// <summary>
/// Builds what the booster token widget shows.
/// </summary>
public class BoosterTokenUIItemBuilder : MonoBehaviour
{
    /// <summary>
    /// The widget's item for a_numTokens owned, a_remainingTime to show and whether the tokens are
    /// full.
    /// </summary>
    public BoosterTokenUIDataItem GetBoosterTokenUiItem(int a_numTokens, string a_remainingTime, bool a_isFull)
    {
        BoosterTokenUIDataItem boosterTokenUIDataItem = new BoosterTokenUIDataItem();
        boosterTokenUIDataItem.NumTokens = a_numTokens;
        boosterTokenUIDataItem.RemainingTime = a_remainingTime;
        boosterTokenUIDataItem.IsFull = a_isFull;

        return boosterTokenUIDataItem;
    }
}
