/*
 * Runs the regenerating booster token timer stored in player data. GetBoosterTokenItem reads the
 * timer. When the timer is enabled, it converts whole elapsed periods into granted tokens, rebases
 * the start time on the leftover fraction, and builds the UI item from the token count, the
 * remaining-time text and the full flag. SetBoosterTokenTimer starts a new timer after a token
 * spend, but only while m_canSetTimer is raised. That flag is raised whenever GetBoosterTokenItem
 * finds the timer off or a grant fills the tokens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoosterTokenManager : MonoBehaviour
{
    [SerializeField]
    private BoosterTokenUIItemBuilder m_boosterTokenUIItemBuilder;

    private GameBalanceService m_gameBalanceService;
    private GamePlayerService m_gamePlayerService;
    private GameConfigService m_gameConfigService;
    /// <summary>
    /// Held only in memory and not saved. Clearing it in SetBoosterTokenTimer keeps later spends
    /// from restarting a timer that is already running.
    /// </summary>
    private bool m_canSetTimer;

    void Awake()
    {
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    }

    public BoosterTokenUIDataItem GetBoosterTokenItem(string a_fullBoosterTokenString)
    {
        var remainingTimeSpan = TimeSpan.Zero;
        string remainingTimeString = string.Empty;
        bool isFull = false;

        //If player got all the tokens (ffor eg. - thought game closed
        if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() >= GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS)
        {
            // Full tokens switch the timer off here, so the branch below falls into the full case.
            // This change is not saved at this point.
            m_gamePlayerService.Data.BoosterTokenTimerEnabled = false;
        }

        //If it is enabled, calculate the total amount of possible tokens earned during the elapsed time
        if (m_gamePlayerService.Data.BoosterTokenTimerEnabled)
        {
            // Elapsed time as a count of periods. For example, 2.4 means two whole periods plus
            // 40% of a third.
            float timerPercentage = GetTimerPercentage();

            // The test is strictly greater than 1, so exactly 1.0 shows the remaining time instead
            // of granting a token.
            if (timerPercentage > 1)
            {
                PurchaseBoosterToken(timerPercentage);

                //If the token amount is not yet reached, it is set to restart from the next leftover percentage
                if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() < m_gameBalanceService.Data.MaxBoosterTokens)
                {
                    // Example: 2.4 grants up to two tokens and leaves a remainder of 0.4. The
                    // start time is moved 0.4 of a period back, so the next token arrives after
                    // 0.6 of a period. The subtraction treats TimeTillNewBoosterToken in the same
                    // 100-nanosecond units as ToFileTime.
                    float remainder = Mathf.Repeat(timerPercentage, 1);
                    m_gamePlayerService.Data.BoosterTokenStartTime =
                        DateTime.UtcNow.ToFileTime() - (long)(m_gameBalanceService.Data.TimeTillNewBoosterToken * remainder);
                    m_gamePlayerService.Save();
                    remainingTimeSpan = TimerUtility.GetRemainingTimeSpan(m_gamePlayerService.Data.BoosterTokenStartTime,
                        m_gameBalanceService.Data.TimeTillNewBoosterToken);
                    remainingTimeString = remainingTimeSpan.ToString();
                }
                else
                {
                    // The tokens are full, so the timer is turned off, the start time is cleared
                    // and saved, and no countdown text is shown.
                    m_gamePlayerService.Data.BoosterTokenTimerEnabled = false;
                    m_gamePlayerService.Data.BoosterTokenStartTime = 0;
                    m_gamePlayerService.Save();
                    remainingTimeString = string.Empty;
                }
            }
            else
            {
                //Otherwise get the remaining timer to show in UI
                remainingTimeSpan = TimerUtility.GetRemainingTimeSpan(m_gamePlayerService.Data.BoosterTokenStartTime,
                    m_gameBalanceService.Data.TimeTillNewBoosterToken);
                remainingTimeString = remainingTimeSpan.ToString();
            }
        }
        else
        {
            // With the timer off, the caller's full text is shown, the item is marked full, and
            // the next token spend is allowed to start a timer.
            remainingTimeString = a_fullBoosterTokenString;
            isFull = true;
            m_canSetTimer = true;
        }

        int numTokens = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>();

        return m_boosterTokenUIItemBuilder.GetBoosterTokenUiItem(numTokens, remainingTimeString, isFull);
    }

    private float GetTimerPercentage()
    {
        long boosterTokenStartTime = m_gamePlayerService.Data.BoosterTokenStartTime;

        var boosterTokenDuration = m_gameBalanceService.Data.TimeTillNewBoosterToken;

        return TimerUtility.GetTimerPercentage(boosterTokenStartTime, boosterTokenDuration);
    }

    public void SetBoosterTokenTimer()
    {
        // Starts the timer from now only when tokens are below the maximum and the flag is raised,
        // then saves it.
        if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() < GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS && m_canSetTimer)
        {
            m_gamePlayerService.Data.BoosterTokenTimerEnabled = true;
            m_gamePlayerService.Data.BoosterTokenStartTime = DateTime.UtcNow.ToFileTime();
            m_gamePlayerService.Save();
            m_canSetTimer = false;
        }
    }

    private void PurchaseBoosterToken(float timerPercentage)
    {
        // Free slots up to GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS.
        var availableBoosterTokenSlots = GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS -
                                         m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>();
        //floor is applied to timer percentage
        var amountToPurchase = Mathf.Min(availableBoosterTokenSlots, Mathf.FloorToInt(timerPercentage));

        string itemId = m_gameConfigService.GameConfig.BoosterTokenConsumable.m_itemID;
        BoosterTokenConsumable item = m_gameConfigService.GameItemConfig.GetItem<BoosterTokenConsumable>(itemId);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(item, null, amountToPurchase);

        // A grant that fills the tokens raises the flag, so the next spend can start a fresh
        // timer.
        if (m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() == GameConstants.MAX_AMOUNT_OF_BOOSTER_TOKENS)
        {
            m_canSetTimer = true;
        }
    }
}
