using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the items the order board shows from the player's slots: a WorkOrderUIDataItem for each
/// slot holding a work order and a TimerSlotUIDataItem for each slot holding a refill timer, in
/// slot order. Empty slots show nothing.
/// </summary>
public class OrderBoardUIItemBuilder : MonoBehaviour
{
    private GamePlayerService m_gamePlayerService;
    private OrderBoardTimerLogic m_orderBoardTimerLogic = new OrderBoardTimerLogic();

    private void Awake()
    {
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_orderBoardTimerLogic.SetServices(m_gamePlayerService, ServiceLocator.GetService<GameBalanceService>(), ServiceLocator.GetService<GameConfigService>());
    }

    /// <summary>
    /// a_workOrders are the orders on the board (a slot's order is found by its ID). A work-order
    /// item gets the order's character, environment sprite, stack package count and the slot's
    /// special package; the order of a_completedViaRun (the one completed in the last run, may be
    /// null) is marked IsCompletedViaRun. Timer items show the time left now. The localisation and
    /// level-up data add nothing to these items.
    /// </summary>
    public List<ISlotable> GetOrderBoardSlotUiItems(List<WorkOrderData> a_workOrders, StackManager a_stackManager, LocalisationData a_localisationData, WorkOrderUILibrary a_workOrderUILibrary, CharacterData a_characterData, LevelupRewardData a_levelupRewardData, ISlotable a_completedViaRun)
    {
        List<ISlotable> slotItems = new List<ISlotable>();
        List<PlayerSlotData> playerSlotData = m_gamePlayerService.Data.SlotData;
        List<TimerSlotUIDataItem> timerItems = m_orderBoardTimerLogic.ComposeUiDataItem(DateTime.UtcNow);
        int timerIndex = 0;

        for (int i = 0; i < playerSlotData.Count; ++i)
        {
            PlayerSlotData slot = playerSlotData[i];
            if (slot.IsWorkOrder())
            {
                WorkOrderData workOrder = a_workOrders.Find(order => order != null && order.ID == slot.WorkOrderId);
                if (workOrder == null)
                {
                    continue;
                }

                slotItems.Add(new WorkOrderUIDataItem
                {
                    SlotIndex = i,
                    WorkOrder = workOrder,
                    Character = a_characterData.GetCharacterByName(workOrder.CharacterName),
                    EnvironmentSprite = a_workOrderUILibrary.GetSpriteByType(workOrder.EnvironmentType),
                    PackageCount = a_stackManager.GetStackByID(workOrder.StackID).Packages.Count,
                    HasSpecialPackage = slot.HasSpecialPackage,
                    SpecialPackageIndex = slot.SpecialPackageIndex,
                    IsCompletedViaRun = a_completedViaRun != null && a_completedViaRun.WorkOrderID == workOrder.ID
                });
            }
            else if (slot.IsTimer())
            {
                // ComposeUiDataItem gives one item per timer slot in slot order.
                slotItems.Add(timerItems[timerIndex]);
                ++timerIndex;
            }
        }

        return slotItems;
    }
}
