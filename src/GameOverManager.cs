/*
 * Picks the game-over screen: SavePowerups when no boosters are active, otherwise SkipViaAd.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public GameOverScreenType GetScreenType(BoosterManager a_boosterManager)
    {
        List<BoosterType> activeBoosters = a_boosterManager.GetActiveBoosters();

        if (activeBoosters.Count == 0)
        {
            return GameOverScreenType.SavePowerups;
        }

        return GameOverScreenType.SkipViaAd;
    }
}
