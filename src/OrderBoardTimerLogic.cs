using System;
using System.Collections.Generic;

/// <summary>
/// The order board's refill timers. A slot's timer starts when its order is done (a UTC file time
/// in PlayerSlotData.StartTime) and is finished once the balance wait
/// (GameBalanceData.TimeToWaitTillNewWorkOrderInSeconds) has passed since then.
/// </summary>
public class OrderBoardTimerLogic
{
    private GamePlayerService m_gamePlayerService;
    private GameBalanceService m_gameBalanceService;

    /// <summary>
    /// The player's slots are read from a_gamePlayerService and the wait from
    /// a_gameBalanceService. Timers need nothing from the config service.
    /// </summary>
    public void SetServices(GamePlayerService a_gamePlayerService, GameBalanceService a_gameBalanceService, GameConfigService a_gameConfigService)
    {
        m_gamePlayerService = a_gamePlayerService;
        m_gameBalanceService = a_gameBalanceService;
    }

    /// <summary>
    /// One item per timer slot, in slot order, with the time left at a_now (UTC), never below
    /// zero, as TimeSpan.ToString gives it ("01:30:00", "1.02:00:00").
    /// </summary>
    public List<TimerSlotUIDataItem> ComposeUiDataItem(DateTime a_now)
    {
        List<TimerSlotUIDataItem> timerItems = new List<TimerSlotUIDataItem>();
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            if (!playerSlotData[i].IsTimer())
            {
                continue;
            }

            TimeSpan timeToWait = GetEndTime(playerSlotData[i]) - a_now;
            if (timeToWait < TimeSpan.Zero)
            {
                timeToWait = TimeSpan.Zero;
            }

            // Whole seconds, rounded up, so a timer shows "00:00:00" only once it has finished.
            timeToWait = TimeSpan.FromSeconds(Math.Ceiling(timeToWait.TotalSeconds));
            timerItems.Add(new TimerSlotUIDataItem { SlotIndex = i, TimeToWait = timeToWait.ToString() });
        }

        return timerItems;
    }

    /// <summary>
    /// Indices of the timer slots whose wait has passed at a_now (UTC), in slot order.
    /// </summary>
    public List<int> GetFinishedTimers(DateTime a_now)
    {
        List<int> finishedTimers = new List<int>();
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            if (playerSlotData[i].IsTimer() && GetEndTime(playerSlotData[i]) <= a_now)
            {
                finishedTimers.Add(i);
            }
        }

        return finishedTimers;
    }

    private DateTime GetEndTime(PlayerSlotData a_slot)
    {
        return DateTime.FromFileTimeUtc(a_slot.StartTime).AddSeconds(m_gameBalanceService.Data.TimeToWaitTillNewWorkOrderInSeconds);
    }
}
