/*
 * Runs the order board against the work orders, characters, stacks and level-up data loaded from
 * the JSON assets, and checks it through the player's saved slot list. CreateBoard sets up a
 * manager by assigning those assets to its private fields. The tests then fill slots, turn
 * finished orders into timers, refill them and rebuild the UI items, checking slot ids, use counts
 * and timer texts after each step. Slot state lives in Player.Data and survives a new board, so
 * StartGame followed by CreateBoard shows how a fresh board treats an existing save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoVia.DeepLinking;
using Xunit;

/// <summary>
/// The order board: OrderBoardManager on a GameObject with the shipped work orders,
/// characters and level-up data, and the rules it rests on.
/// </summary>
public class OrderBoardTests : GameTest
{
    /// <summary>
    /// Set by CreateBoard and passed into the fill, timer and UI-building calls, so CreateBoard
    /// must run before Build or any fill.
    /// </summary>
    private StackManager m_stacks;
    private LevelupRewardData m_levels;
    private LocalisationData m_texts;

    private OrderBoardManager CreateBoard()
    {
        // The stack manager reads its stack data from a private field, so the data is set through
        // the Create callback rather than a public API.
        m_stacks = Create<StackManager>(c => SetField(c, "m_stackData", LoadAsset<StackData>("stacks.json")));
        m_levels = LoadAsset<LevelupRewardData>("levelup_rewards.json");
        m_texts = UnityEngine.ScriptableObject.CreateInstance<LocalisationData>();
        OrderBoardUIItemBuilder builder = Create<OrderBoardUIItemBuilder>();
        // Every collaborator goes in through a private field, as the scene would set it. On a
        // first run, creating the board already places an order in slot 0, as the first test
        // checks.
        return Create<OrderBoardManager>(c =>
        {
            SetField(c, "m_workOrderRepository", LoadAsset<WorkOrderRepository>("work_orders.json"));
            SetField(c, "m_workOrderUiItemBuilder", builder);
            SetField(c, "m_characterData", LoadAsset<CharacterData>("characters.json"));
            SetField(c, "m_workOrderLibrary", UnityEngine.ScriptableObject.CreateInstance<WorkOrderUILibrary>());
            // The app's current transaction manager is used, so gems given through it in the tests
            // are the ones the board spends.
            SetField(c, "m_transactionManager", AppMain.CurrentTransactionManager);
            SetField(c, "m_gameStateMachine", Create<GameStateMachine>());
        });
    }

    /// <summary>
    /// The saved slot list in player data, one entry per board slot. An empty WorkOrderId marks a
    /// slot with no order.
    /// </summary>
    private static List<PlayerSlotData> Slots
    {
        get { return Player.Data.SlotData; }
    }

    /// <summary>
    /// Buys the slot items with ids order_slot_1 up to order_slot_{count}; ids start at 1, so
    /// OwnSlots(3) buys three. Fills leave slots the player does not own empty.
    /// </summary>
    private static void OwnSlots(int a_count)
    {
        for (int i = 1; i <= a_count; i++)
        {
            Items.PurchaseNonConsumableItem(Items.GetItem<OrderBoardSlotNonConsumable>("order_slot_" + i), null, true, true);
        }
    }

    /// <summary>
    /// Number of times an order has been placed on the board, read from the player's records; 0
    /// when the order has no record yet.
    /// </summary>
    private static int UseCount(string a_id)
    {
        WorkOrderRecord record = Player.Data.WorkOrderRecords.FirstOrDefault(r => r.WorkOrderId == a_id);
        return record == null ? 0 : record.UseCount;
    }

    /// <summary>
    /// Builds one UI item per slot at the player's level: a WorkOrderUIDataItem for an order and a
    /// TimerSlotUIDataItem for a timer, in slot order.
    /// </summary>
    private List<ISlotable> Build(OrderBoardManager a_board)
    {
        return a_board.GenerateOrderBoardSlotItems(Player.Data.PlayerLevel, m_stacks, m_levels, m_texts);
    }

    [Fact]
    public void FirstRunBoardFillsOwnedSlotsAndADoneOrderBecomesATimerThatRefills()
    {
        StartGame();
        OrderBoardManager board = CreateBoard();

        // A first run creates every slot record but puts an order only in slot 0, and placing that
        // order counts one use.
        Assert.Equal(GameConstants.ORDER_BOARD_SLOTS, Slots.Count);
        Assert.Equal(new[] { "wo_countryside_01", "", "" }, Slots.Select(s => s.WorkOrderId));
        Assert.Equal(1, UseCount("wo_countryside_01"));

        // Level 2 opens city orders, and owning every slot lets the fill reach slots 1 and 2.
        Player.Data.PlayerLevel = 2;
        OwnSlots(GameConstants.ORDER_BOARD_SLOTS);
        board.FillEmptySlotsWithWorkOrders(m_levels, m_stacks);
        // least-used environment first: the city, then the countryside (tie goes to the first opened)
        Assert.Equal(new[] { "wo_countryside_01", "wo_city_01", "wo_countryside_02" }, Slots.Select(s => s.WorkOrderId));

        // The items line up with slot indices, so items[1] is the city order now in slot 1.
        List<WorkOrderUIDataItem> items = Build(board).Cast<WorkOrderUIDataItem>().ToList();
        Assert.Equal("Mechanic", items[1].Character.Name);
        Assert.Equal(3, items[1].PackageCount);
        Assert.True(items[1].HasSpecialPackage);

        // Destroying an order leaves a 15-minute timer in its slot and clears the special package
        // flag.
        board.DestroyWorkOrder(items[1]);
        Assert.True(Slots[1].IsTimer());
        Assert.False(Slots[1].HasSpecialPackage);
        TimerSlotUIDataItem timer = Assert.IsType<TimerSlotUIDataItem>(Build(board)[1]);
        Assert.Equal("00:15:00", timer.TimeToWait);

        // GetFinishedTimers returns slot indices. With a 900-second wait, one second past it is
        // enough to count as finished.
        Assert.Empty(board.GetFinishedTimers(DateTime.UtcNow));
        Assert.Equal(new[] { 1 }, board.GetFinishedTimers(DateTime.UtcNow.AddSeconds(901)));
        // Finishing the timer refills the slot with the next city order.
        Assert.True(board.FinishedWorkOrderTimer(1, m_levels, m_stacks));
        Assert.Equal("wo_city_02", Slots[1].WorkOrderId);

        // A restart on the same save keeps the refilled slot and does not place the first order
        // again, so its use count stays 1.
        StartGame();
        CreateBoard();
        Assert.Equal("wo_city_02", Slots[1].WorkOrderId);
        Assert.Equal(1, UseCount("wo_countryside_01"));
    }

    [Fact]
    public void OrdersQueryKeepsLevelAndEnvironmentLeavesOutExcludedAndPrefersLeastUsed()
    {
        // GetOrdersQuery takes the level, the environment, a maximum count, the use records and
        // the orders to leave out, and returns orders whose ids are compared here.
        WorkOrderRepository repository = LoadAsset<WorkOrderRepository>("work_orders.json");
        List<WorkOrderRecord> records = new List<WorkOrderRecord>
        {
            new WorkOrderRecord { WorkOrderId = "wo_countryside_01", UseCount = 2 },
            new WorkOrderRecord { WorkOrderId = "wo_countryside_02", UseCount = 1 }
        };

        // With no records, level 1 returns the countryside orders in their listed order.
        Assert.Equal(new[] { "wo_countryside_01", "wo_countryside_02" }, repository.GetOrdersQuery(1, EnvironmentType.COUNTRYSIDE, 5, null, null).Select(o => o.ID));
        // At level 2 the excluded third order is dropped, and the second order (1 use) comes
        // before the first (2 uses).
        Assert.Equal(new[] { "wo_countryside_02", "wo_countryside_01" }, repository.GetOrdersQuery(2, EnvironmentType.COUNTRYSIDE, 5, records, new List<WorkOrderData> { repository.GetOrderByID("wo_countryside_03") }).Select(o => o.ID));
        // With a limit of 1, the third order, which has no record, is returned ahead of both used
        // orders.
        Assert.Equal(new[] { "wo_countryside_03" }, repository.GetOrdersQuery(2, EnvironmentType.COUNTRYSIDE, 1, records, null).Select(o => o.ID));
        Assert.Empty(repository.GetOrdersQuery(1, EnvironmentType.CITY, 5, null, null));
    }

    [Fact]
    public void FillSkipsUnownedSlotsStopsAfterOneInSingleModeAndRollsTheSpecialPackageOnlyAtZero()
    {
        StartGame();
        OrderBoardManager board = CreateBoard();
        Player.Data.PlayerLevel = 3;
        Player.Data.SpecialPackageCounter = 2;
        // A timer in slot 0 keeps that slot out of the fill.
        Slots[0].SetTimer(DateTime.UtcNow.ToFileTimeUtc());

        // Only slot 0 is owned before OwnSlots, so slot 1 stays empty.
        board.FillEmptySlotsWithWorkOrders(m_levels, m_stacks);
        Assert.True(Slots[1].IsEmpty());

        OwnSlots(GameConstants.ORDER_BOARD_SLOTS);
        // Passing true fills a single slot: slot 1 gets an order and slot 2 stays empty. With the
        // counter at 2, no special package is rolled.
        board.FillEmptySlotsWithWorkOrders(m_levels, m_stacks, true);
        // nothing on the board: the tie goes to the first opened environment
        Assert.Equal(new[] { "", "wo_countryside_02", "" }, Slots.Select(s => s.WorkOrderId));
        Assert.False(Slots[1].HasSpecialPackage);
        Assert.Equal(1, UseCount("wo_countryside_02"));

        // With the counter at 0, the next order placed gets a special package at index 0, and the
        // counter goes back to 3.
        Player.Data.SpecialPackageCounter = 0;
        board.FillEmptySlotsWithWorkOrders(m_levels, m_stacks);
        Assert.Equal("wo_city_01", Slots[2].WorkOrderId);
        Assert.True(Slots[2].HasSpecialPackage);
        Assert.Equal(0, Slots[2].SpecialPackageIndex);
        Assert.Equal(3, Player.Data.SpecialPackageCounter);
        Assert.True(Slots[0].IsTimer());
    }

    [Fact]
    public void FinishedTimersRefillOnStartUpAndResetEmptiesTimers()
    {
        StartGame();
        OrderBoardManager board = CreateBoard();
        // Slot 0 holds an order and -1 is no slot, so neither is a timer to finish and both calls
        // return false.
        Assert.False(board.FinishedWorkOrderTimer(0, m_levels, m_stacks));
        Assert.False(board.FinishedWorkOrderTimer(-1, m_levels, m_stacks));

        // SetTimer takes a start time in file-time form. Starts 901 seconds ago are past the
        // 15-minute wait and show zero rather than a negative time; 60 seconds ago leaves 14
        // minutes.
        Slots[0].SetTimer(DateTime.UtcNow.AddSeconds(-901).ToFileTimeUtc());
        Slots[1].SetTimer(DateTime.UtcNow.AddSeconds(-901).ToFileTimeUtc());
        Slots[2].SetTimer(DateTime.UtcNow.AddSeconds(-60).ToFileTimeUtc());
        Assert.Equal(new[] { "00:00:00", "00:00:00", "00:14:00" }, board.UpdateTimerSlotItems(DateTime.UtcNow).Select(t => t.TimeToWait));

        // Only the two finished timers are refilled. Slot 2's running timer stays, and a timer
        // still counts toward the populated amount.
        board.SetFinishedTimersToBeFinishedOnStartUp(m_levels);
        Assert.Equal(new[] { "wo_countryside_02", "wo_countryside_01", "" }, Slots.Select(s => s.WorkOrderId));
        Assert.True(Slots[2].IsTimer());
        Assert.Equal(3, board.GetPopulatedSlotAmount());

        // Resetting empties the running timer, so the populated count drops to the two orders.
        board.ResetActiveTimers();
        Assert.True(Slots[2].IsEmpty());
        Assert.Equal(2, board.GetPopulatedSlotAmount());
        // GetWorkOrderIndexById gives the slot index of an order, or -1 when that order is not on
        // the board.
        Assert.Equal(1, board.GetWorkOrderIndexById("wo_countryside_01"));
        Assert.Equal(-1, board.GetWorkOrderIndexById("wo_city_01"));

        // Every order of the player's level is on the board: the finished timer stays a timer.
        Slots[2].SetTimer(DateTime.UtcNow.AddSeconds(-901).ToFileTimeUtc());
        Assert.False(board.FinishedWorkOrderTimer(2, m_levels, m_stacks));
        Assert.True(Slots[2].IsTimer());
    }

    [Fact]
    public void SelectionDefaultsAndTheOrderCompletedInTheRun()
    {
        StartGame();
        OrderBoardManager board = CreateBoard();
        // A first-run board has an order in slot 0.
        Assert.False(board.CheckIfNoWorkOrdersOnBoard());
        // With two timers and an empty slot, the default selection is slot 1.
        Slots[0].SetTimer(DateTime.UtcNow.ToFileTimeUtc());
        Slots[1].SetTimer(DateTime.UtcNow.AddSeconds(-10).ToFileTimeUtc());
        Assert.Equal(1, board.GetDefaultSlotSelectionIndex());
        // The no-orders check changes only after Build, so it follows the last built items rather
        // than the slots.
        Build(board);
        Assert.True(board.CheckIfNoWorkOrdersOnBoard());

        Slots[1].SetWorkOrder("wo_countryside_01");
        Slots[2].SetWorkOrder("wo_countryside_02");
        // With two plain orders the default is slot 1. A special package on slot 2 moves the
        // default there.
        Assert.Equal(1, board.GetDefaultSlotSelectionIndex());
        Slots[2].SetSpecialPackage(1);
        Assert.Equal(2, board.GetDefaultSlotSelectionIndex());

        List<ISlotable> items = Build(board);
        Assert.False(board.CheckIfNoWorkOrdersOnBoard());
        // Selecting returns true when the selection changes. Selecting the same item again, or an
        // item not built from the board, returns false.
        Assert.True(board.SetSlotSelected(items[2]));
        Assert.False(board.SetSlotSelected(items[2]));
        Assert.False(board.SetSlotSelected(new TimerSlotUIDataItem()));
        Assert.True(board.SetSlotSelected(items[1]));
        Assert.Equal(1, board.GetActiveRequestIndex(items[1]));

        // The selected order is recorded as completed in the run, and rebuilt items flag only that
        // slot.
        board.SetWorkOrderCompleteAfterGameFinished();
        Assert.Same(items[1], board.WorkOrderCompletedViaRun);
        Assert.Equal(new[] { false, true, false }, Build(board).Select(s => s is WorkOrderUIDataItem && ((WorkOrderUIDataItem)s).IsCompletedViaRun));

        board.WorkOrderCompletedViaRun = null;
        // Once the selected order has been destroyed, marking completion finds nothing and leaves
        // the property null.
        board.DestroyWorkOrder(items[1]);
        board.SetWorkOrderCompleteAfterGameFinished();
        Assert.Null(board.WorkOrderCompletedViaRun);
    }

    [Fact]
    public void SkippingATimerCostsGemsAndTheEmptyBoardSchedulesNewDeliveries()
    {
        StartGame();
        OrderBoardManager board = CreateBoard();
        GameBalanceData balance = ServiceLocator.GetService<GameBalanceService>().Data;
        int sounds = 0;
        ServiceLocator.GetService<MessageService>().Subscribe("SFX_PLAY_PURCHASE", a_data => sounds++);

        // With no gems the skip fails. Given the cost plus one, it succeeds, leaves exactly one
        // gem and plays one purchase sound.
        Assert.False(board.SkipWorkOrderTimerWithGems(null, null, balance));
        AppMain.CurrentTransactionManager.GiveGems(balance.GemCostToSkipTimer + 1);
        Assert.True(board.SkipWorkOrderTimerWithGems(null, null, balance));
        Assert.Equal(1, Items.GetNumConsumableOwned<GemConsumable>());
        Assert.Equal(1, sounds);

        // Slot 0 has 600 of its 900 seconds left and slot 1 has 300, so the longest end time is
        // about 600 seconds ahead, in local time.
        Slots[0].SetTimer(DateTime.UtcNow.AddSeconds(-300).ToFileTimeUtc());
        Slots[1].SetTimer(DateTime.UtcNow.AddSeconds(-600).ToFileTimeUtc());
        Build(board);
        DateTime longest = board.GetLongestTimerSlotsDuration();
        Assert.InRange((longest - DateTime.Now).TotalSeconds, 595, 601);

        // The no-orders notification uses id 1, and an end time of 11pm makes it fire at 9am the
        // next day.
        board.SetNoWorkOrdersLeftNotification(new DateTime(2030, 1, 1, 23, 0, 0), m_texts);
        DalmeTorNotification notification = NotificationManager.Instance.ScheduledNotifications.Single(n => n.m_notificationID == 1);
        Assert.Equal("New deliveries!", notification.m_title);
        Assert.Equal(new DateTime(2030, 1, 2, 9, 0, 0), notification.m_fireDateTime);
    }
}
