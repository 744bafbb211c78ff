/*
 * Keeps the order board's persistent slot list in player data, where each slot holds a work order,
 * a running timer or nothing, and builds the UI slot items from it. New orders are requested from
 * the repository for the environment that has the fewest orders on the board, and every pick is
 * counted in the player's work order records. Finished timers and empty owned slots are refilled
 * through GetNewWorkOrder, which may also tag a special package when the player's counter is zero.
 * Awake creates the first slot list if none is saved, and GenerateOrderBoardSlotItems must run
 * before any method that reads the cached UI list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OrderBoardManager : MonoBehaviour
{
    public ISlotable SelectedOrderBoardSlot { get { return m_selectedOrderBoardSlot; } set { m_selectedOrderBoardSlot = value; } }
    public List<ISlotable> OrderBoardSlotUIData { get { return m_orderBoardSlotUIData; } set { m_orderBoardSlotUIData = value; } }
    public OrderBoardTimerLogic OrderBoardTimer { get { return m_orderBoardTimerLogic; } }
    /// <summary>
    /// Set by SetWorkOrderCompletedAfterGameFinished and passed into the UI builder on the next
    /// GenerateOrderBoardSlotItems call.
    /// </summary>
    public ISlotable WorkOrderCompletedViaRun { get { return m_workOrderCompletedViaRun; } set { m_workOrderCompletedViaRun = value; } }

    [SerializeField]
    private WorkOrderRepository m_workOrderRepository;
    [SerializeField]
    private OrderBoardUIItemBuilder m_workOrderUiItemBuilder;
    [SerializeField]
    private CharacterData m_characterData;
    [SerializeField]
    private UnityEngine.U2D.SpriteAtlas m_sharedSpriteAtlas;
    [SerializeField]
    private WorkOrderUILibrary m_workOrderLibrary;
    [SerializeField]
    private TransactionManager m_transactionManager;
    [SerializeField]
    private GameStateMachine m_gameStateMachine;

    private string m_notEnoughGemsTitle = "NOT ENOUGH GEMS!";
    private string m_notEnoughGemsBody = "PURCHASE MORE GEMS!";

    private AssetBundleManagement.AssetVendor m_assetVendor;

    private GamePlayerService m_gamePlayerService;
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private MessageService m_messageService;

    private ISlotable m_selectedOrderBoardSlot;
    private ISlotable m_workOrderCompletedViaRun;
    /// <summary>
    /// UI view of the slots cached by GenerateOrderBoardSlotItems; index lookups, selection checks
    /// and the longest-timer query all read this cache.
    /// </summary>
    private List<ISlotable> m_orderBoardSlotUIData;

    private OrderBoardTimerLogic m_orderBoardTimerLogic = new OrderBoardTimerLogic();
    private OrderBoardNotifications m_orderboardNotifications = new OrderBoardNotifications();

    private float m_currentTime;
    private float m_timeToWaitTillPingDataConflictLoader = 5f;

    private void Awake()
    {
        m_assetVendor = ServiceLocator.GetService<AssetBundleManagement.AssetVendor>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_messageService = ServiceLocator.GetService<MessageService>();

        // The timer logic gets the same service instances, so it reads the same slot data this
        // class changes.
        m_orderBoardTimerLogic.SetServices(m_gamePlayerService, m_gameBalanceService, m_gameConfigService);

        // Runs in Awake so that the slot list exists before any other method indexes SlotData.
        SetInitialOrderBoardData();
        m_currentTime = m_timeToWaitTillPingDataConflictLoader;
    }

    /// <summary>
    /// the datamodel is works as a copy of the actual playerdata that is to be viewed by the UI with additional properties needed for the UI. 
    /// after this method is completed, the UI is guaranteed to have a valid data model without needing to check for irregularities in the actual player data model.  
    /// </summary>
    public List<ISlotable> GenerateOrderBoardSlotItems(int a_level, StackManager a_stackManager, LevelupRewardData a_levelupRewardData, LocalisationData a_localisationData)
    {
        // Only slots that currently hold a work order are passed as the pool; the other arguments
        // go straight to the builder.
        m_orderBoardSlotUIData = m_workOrderUiItemBuilder.GetOrderBoardSlotUiItems(GetPoolOfWorkOrderData(m_workOrderRepository, a_levelupRewardData, a_level), a_stackManager, a_localisationData, m_workOrderLibrary, m_characterData, a_levelupRewardData, m_workOrderCompletedViaRun);
        return m_orderBoardSlotUIData;
    }

    private List<WorkOrderData> GetPoolOfWorkOrderData(WorkOrderRepository a_workOrderRepository, LevelupRewardData a_levelupRewardData, int a_playerLevel)
    {
        //get all current active work orders
        return GetCurrentActiveWorkOrderData();
    }


    public bool CheckIfNoWorkOrdersOnBoard()
    {
        // Returns false before the UI list has been built, so "no data yet" is not reported as an
        // empty board.
        if (m_orderBoardSlotUIData == null)
            return false;
        
        return !m_orderBoardSlotUIData.Any(slot => slot is WorkOrderUIDataItem);
    }

    public DateTime GetLongestTimerSlotsDuration()
    {
        // Timer items whose TimeToWait fails to parse, and all non-timer items, count as zero; for
        // example, "00:10:00" and "01:30:00" give now plus 1.5 hours.
        TimeSpan longestWait = m_orderBoardSlotUIData.Max(slot => { TimeSpan timeToWait = TimeSpan.Zero; if (slot is TimerSlotUIDataItem) TimeSpan.TryParse(((TimerSlotUIDataItem)slot).TimeToWait, out timeToWait); return timeToWait; });

        // Uses local DateTime.Now, while the slot timers are stored as UTC file times.
        return DateTime.Now + longestWait;
    }

    public void SetNoWorkOrdersLeftNotification(DateTime a_fireDateTime, LocalisationData a_localisationData)
    {
        // Schedules a local notification with the localised title and body at the given time.
        m_orderboardNotifications.StartLocalNotification(a_localisationData.NewDeliveriesNotificationTitle, a_localisationData.NewDeliveriesNotificationBody, a_fireDateTime, string.Empty, 1);
    }

    public List<TimerSlotUIDataItem> UpdateTimerSlotItems(DateTime a_now)
    {
        return m_orderBoardTimerLogic.ComposeUiDataItem(a_now);
    }

    public List<int> GetFinishedTimers(DateTime a_now)
    {
        return m_orderBoardTimerLogic.GetFinishedTimers(a_now);
    }

    /// <summary>
    /// Marks every timer slot unavailable without saving; the caller's next Save persists it.
    /// </summary>
    public void ResetActiveTimers()
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        foreach (PlayerSlotData slot in playerSlotData)
        {
            if (slot.IsTimer())
            {
                slot.SetUnavailable();
            }
        }
    }

    /// <summary>
    /// Returns false without any change for a negative index or a slot that is not a timer; when
    /// the repository has no suitable order, the timer is also left in place.
    /// </summary>
    public bool FinishedWorkOrderTimer(int a_workOrderIndex, LevelupRewardData a_levelupRewardData, StackManager a_stackManager)
    {
        if (a_workOrderIndex < 0)
        {
            return false;
        }

        PlayerSlotData playerSlotData = m_gamePlayerService.Data.SlotData[a_workOrderIndex];
        if (!playerSlotData.IsTimer())
        {
            return false;
        }

        WorkOrderData workOrderData = GetNewWorkOrder(a_levelupRewardData);
        if (workOrderData == null)
        {
            return false;
        }

        playerSlotData.SetWorkOrder(workOrderData.ID);
        Stack stack = a_stackManager.GetStackByID(workOrderData.StackID);
        // Called after the order is set so that the special-package index is written onto the slot
        // that now holds it.
        CheckForSpecialPackage(a_workOrderIndex, stack);

        m_gamePlayerService.Save();
        return true;
    }

    /// <summary>
    /// Only the gem spend and the sound happen here; the slot itself is not changed.
    /// </summary>
    public bool SkipWorkOrderTimerWithGems(ISlotable a_slot, GameConfigService a_gameConfigService, GameBalanceData a_gameBalanceData)
    {
        if (m_transactionManager.SpendAmountOfItem<GemConsumable>(a_gameBalanceData.GemCostToSkipTimer, Origin.REFRESH_ORDER, true))
        {
            m_messageService.Send("SFX_PLAY_PURCHASE");
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetWorkOrderCompleteAfterGameFinished()
    {
        if (m_selectedOrderBoardSlot == null)
            return;

        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;  

        // Keeps the selected slot as completed only if its work order id is still on some slot;
        // without a match the previous value stays.
        for (int i = 0; i < playerSlotData.Count; i++)
        {
            if (m_selectedOrderBoardSlot.WorkOrderID == playerSlotData[i].WorkOrderId)
            {
                m_workOrderCompletedViaRun = m_selectedOrderBoardSlot;
            }
        }
    }

    public void DestroyWorkOrder(ISlotable a_orderBoardSlot)
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        int completedWorkOrderIndex = -1;

        // The first slot with a matching id is the one cleared.
        for (int i = 0; i < playerSlotData.Count; i++)
        {
            if (playerSlotData[i].WorkOrderId == a_orderBoardSlot.WorkOrderID)
            {
                completedWorkOrderIndex = i;
                break;
            }
        }

        m_gamePlayerService.Data.SlotData[completedWorkOrderIndex].ClearSpecialPackage();
        // Turns the slot into a timer started now; SetSlotToTimer saves as well.
        SetSlotToTimer(completedWorkOrderIndex);
        m_gamePlayerService.Save();
    }

	public bool SetSlotSelected(ISlotable a_slot)
	{
        if (m_selectedOrderBoardSlot != null)
        {
            // The first selection is always accepted; after that, re-selecting the same slot or
            // choosing one missing from the cached UI list is refused.
            if (a_slot == m_selectedOrderBoardSlot || GetActiveRequestIndex(a_slot) < 0)
            {
                return false;
            }
        }

		m_selectedOrderBoardSlot = a_slot;
        return true;
	}

	public ISlotable GetSlotItemByIndex(int a_slotIndex)
	{
		return m_orderBoardSlotUIData[a_slotIndex];
	}

	public int GetPopulatedSlotAmount()
	{
        int result = 0;
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            // Empty and unavailable slots are not counted.
            if(playerSlotData[i].IsTimer() || playerSlotData[i].IsWorkOrder())
            {
                ++result;
            }
        }

        return result;
	}

	public int GetActiveRequestIndex(ISlotable a_slot)
	{
        if (m_orderBoardSlotUIData != null)
        {
            for (int i = 0; i < m_orderBoardSlotUIData.Count; ++i)
            {
                // Compares by reference, so only the exact item object from the cached list
                // matches.
                if (m_orderBoardSlotUIData[i] == a_slot)
                {
                    return i;
                }
            }
        }
		return -1;
	}

    public int GetWorkOrderIndexById(string a_workOrderId)
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        // Walks GameConstants.ORDER_BOARD_SLOTS entries rather than the list's own count.
        for (int i = 0; i < GameConstants.ORDER_BOARD_SLOTS; ++i)
        {
            if (playerSlotData[i].WorkOrderId == a_workOrderId)
            {
                return i;
            }
        }
        return -1;
    }

    public void SetFinishedTimersToBeFinishedOnStartUp(LevelupRewardData a_levelupRewardData)
    {
        List<int> finishedTimers = GetFinishedTimers(DateTime.UtcNow);
        List<WorkOrderData> currentlyActiveWorkOrders = GetCurrentActiveWorkOrderData();

        // One query asks for as many orders as there are finished timers; unlike GetNewWorkOrder,
        // no record counts or special packages are updated here.
        List<WorkOrderData> workOrders = m_workOrderRepository.GetOrdersQuery(
                                                                m_gamePlayerService.Data.PlayerLevel,
                                                                GetLeastUsedEnvironmentType(a_levelupRewardData),
                                                                finishedTimers.Count,
                                                                m_gamePlayerService.Data.WorkOrderRecords,
                                                                currentlyActiveWorkOrders);
        for (int i = 0; i < finishedTimers.Count; i++)
        {
            // When the repository returns fewer orders than finished timers, the remaining slots
            // stay as timers.
            if (i < workOrders.Count)
            {
                m_gamePlayerService.Data.SlotData[finishedTimers[i]].SetWorkOrder(workOrders[i].ID);
            }
        }
        m_gamePlayerService.Save();
    }

    public void SetSlotToTimer(int a_slotIndex)
    {
        // The start time is stored as UTC file time, which the timer logic and
        // GetDefaultSlotSelectionIndex read.
        m_gamePlayerService.Data.SlotData[a_slotIndex].SetTimer(DateTime.UtcNow.ToFileTimeUtc());
        m_gamePlayerService.Save();
    }

    public void FillEmptySlotsWithWorkOrders(LevelupRewardData a_levelupRewardData, StackManager a_stackManager, bool a_isFillSingle = false)
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;

        string boardSlots = m_gameConfigService.GameConfig.OrderBoardSlotItems.m_configID;
        List<OrderBoardSlotNonConsumable> purchasedBoardSlots = m_gameConfigService.GameItemConfig.GetShopItems<OrderBoardSlotNonConsumable>(boardSlots);

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            // The shop slot items are indexed by slot position, so item i decides whether slot i
            // is owned.
            bool slotIsActive = m_gameConfigService.GameItemConfig.IsItemOwned((GCNonConsumableGameItem)purchasedBoardSlots[i]);

            if (playerSlotData[i].IsEmpty() && slotIsActive)
            {
                WorkOrderData workOrderData = GetNewWorkOrder(a_levelupRewardData);
                if (workOrderData != null)
                {
                    playerSlotData[i].SetWorkOrder(workOrderData.ID);
                    Stack stack = a_stackManager.GetStackByID(workOrderData.StackID);
                    CheckForSpecialPackage(i, stack);
                }
                // In single-fill mode the loop stops at the first empty owned slot, even if no
                // order could be found for it.
                if (a_isFillSingle)
                    break;
            }
        }
        m_gamePlayerService.Save();
    }

    public int GetDefaultSlotSelectionIndex()
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        int index = 0;
        // Find a work order with a special package first
        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            if (playerSlotData[i].HasSpecialPackage && playerSlotData[i].IsWorkOrder())
            {
                return i;
            }
        }

        // Find any work order after trying for one with a special package first
        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            if (playerSlotData[i].IsWorkOrder())
            {
                return i;
            }
        }

        // Zero means no timer seen yet; the timer with the smallest StartTime wins, and index 0 is
        // returned when no slot is a work order or a timer.
        long earliestStartTime = 0;
        // Find earliest ending timer
        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            if (playerSlotData[i].IsTimer())
            {
                if (earliestStartTime == 0 || earliestStartTime > playerSlotData[i].StartTime)
                {
                    earliestStartTime = playerSlotData[i].StartTime;
                    index = i;
                }
            }
        }

        return index;
    }

    private void CheckForSpecialPackage(int a_workOrderIndex, Stack a_stack)
    {
        // Tags a package only when the counter is zero, then sets the counter back to the balance
        // value.
        if (m_gamePlayerService.Data.SpecialPackageCounter == 0)
        {
            // Random.Range with ints excludes the maximum, so the index comes from the first half
            // of the stack; for example, 7 packages give floor(3.5) = 3 and an index of 0 to 2.
            int companyPackageIndex = UnityEngine.Random.Range(0, Mathf.FloorToInt((float)a_stack.Packages.Count / 2));
            m_gamePlayerService.Data.SlotData[a_workOrderIndex].SetSpecialPackage(companyPackageIndex);
            m_gamePlayerService.Data.SpecialPackageCounter = m_gameBalanceService.Data.SpecialPackageCompletedRunCount;
            m_gamePlayerService.Save();
        }
    }

    private WorkOrderData GetNewWorkOrder(LevelupRewardData a_levelupRewardData)
    {
        List<WorkOrderData> currentActiveWorkOrders = GetCurrentActiveWorkOrderData();
        EnvironmentType environmentType = GetLeastUsedEnvironmentType(a_levelupRewardData);
        List<WorkOrderData> workOrders = m_workOrderRepository.GetOrdersQuery(m_gamePlayerService.Data.PlayerLevel, environmentType, 1, m_gamePlayerService.Data.WorkOrderRecords, currentActiveWorkOrders).ToList();

        if (workOrders.Count == 0)
        {
            return null;
        }

        WorkOrderData workOrderData = workOrders[0];
        // The pick is recorded, and saved, before it is placed in a slot.
        UpdateWorkOrderRecords(workOrderData.ID);

        return workOrderData;
    }

    private EnvironmentType GetLeastUsedEnvironmentType(LevelupRewardData a_levelupRewardData)
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        // Every environment available at the player's level starts at zero, so one with no orders
        // on the board is preferred.
        Dictionary<EnvironmentType, int> environmentTypes = new Dictionary<EnvironmentType, int>();
        List<EnvironmentType> environmentAvailable = a_levelupRewardData.GetAvailableEnvironments(m_gamePlayerService.Data.PlayerLevel);
        foreach (EnvironmentType type in environmentAvailable)
        {
            environmentTypes.Add(type, 0);
        }

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            // Only slots with an empty id are skipped, so any slot that still stores an order id
            // is counted.
            if (playerSlotData[i].WorkOrderId == string.Empty)
                continue;

            string workOrderId = playerSlotData[i].WorkOrderId;
            EnvironmentType environmentType = m_workOrderRepository.GetOrderByID(workOrderId).EnvironmentType;
            environmentTypes[environmentType]++;
        }

        // OrderBy is stable, so ties go to the environment listed first by
        // GetAvailableEnvironments; for example, {A:1, B:0, C:0} picks B.
        var orderedEnvironments = environmentTypes.OrderBy(entry => entry.Value);  // sort in ascending order
        return orderedEnvironments.First().Key;
    }

    private List<WorkOrderData> GetCurrentActiveWorkOrderData()
    {
        List<WorkOrderData> workOrderData = new List<WorkOrderData>();
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            // Timer and empty slots are skipped, so the list holds exactly one entry per slot that
            // currently shows an order.
            if (!playerSlotData[i].IsWorkOrder())
                continue;

            string workOrderId = playerSlotData[i].WorkOrderId;
            WorkOrderData data = m_workOrderRepository.GetOrderByID(workOrderId);
            workOrderData.Add(data);
        }
        return workOrderData;
    }

    private List<PlayerSlotData> CreateInitialList()
    {
        //create initial levelup list
        List<PlayerSlotData> slotDataList = new List<PlayerSlotData>();

        // work orders are used prior to the reward data being synced from the servers, so we create a new LevelupRewardData when creating the initial work orders
        List<WorkOrderData> toCopy = m_workOrderRepository.GetOrdersQuery(1, EnvironmentType.COUNTRYSIDE, 1, m_gamePlayerService.Data.WorkOrderRecords, null); 
        // These picks are recorded in the work order records before the slots are built.
        UpdateWorkOrderRecords(toCopy);

        for (int i = 0; i < GameConstants.ORDER_BOARD_SLOTS; ++i)
        {
            PlayerSlotData slotData = new PlayerSlotData();
            // Only as many slots as the query returned get an order; the rest stay as freshly
            // constructed PlayerSlotData.
            if (toCopy.Count > i)
            {
                slotData.SetWorkOrder(toCopy[i].ID);
            }
            slotDataList.Add(slotData);
        }
        return slotDataList;
    }


    private void SetInitialOrderBoardData()
    {
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        // A saved, non-empty slot list is kept as it is, so this only seeds a new player.
        if (playerSlotData != null && playerSlotData.Count > 0)
            return;

        List<PlayerSlotData> initialList = CreateInitialList();
        m_gamePlayerService.Data.SlotData = initialList;
        m_gamePlayerService.Save();
    }

    private void UpdateWorkOrderRecords(List<WorkOrderData> a_workOrderDatas)
    {
        for (int i = 0; i < a_workOrderDatas.Count; ++i)
        {
            // Each id is recorded without saving, and one Save follows the loop.
            UpdateWorkOrderRecords(a_workOrderDatas[i].ID, false);
        }

        m_gamePlayerService.Save();
    }

    private void UpdateWorkOrderRecords(string a_workOrderId, bool a_autoSaveData = true)
    {
        if (m_gamePlayerService.Data.WorkOrderRecords == null)
        {
            m_gamePlayerService.Data.WorkOrderRecords = new List<WorkOrderRecord>();
        }

        List<WorkOrderRecord> workOrderRecords = m_gamePlayerService.Data.WorkOrderRecords;
        bool alreadyInRecords = false;

        // The loop does not stop at the first match, so every record with this id has its count
        // raised.
        for (int i = 0; i < workOrderRecords.Count; ++i)
        {
            if (workOrderRecords[i].WorkOrderId != a_workOrderId)
                continue;

            alreadyInRecords = true;
            ++workOrderRecords[i].UseCount;
        }

        if (!alreadyInRecords)
        {
            // The first use of an id starts its record at a count of 1.
            WorkOrderRecord record = new WorkOrderRecord{ WorkOrderId = a_workOrderId, UseCount = 1 };
            workOrderRecords.Add(record);
        }

        if(a_autoSaveData)
            m_gamePlayerService.Save();
    }
}
