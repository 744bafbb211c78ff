using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every work order of the game (shipped in Data/work_orders.json as {"m_orders": [...]}).
/// </summary>
public class WorkOrderRepository : ScriptableObject
{
    /// <summary>
    /// The orders, in data order.
    /// </summary>
    public List<WorkOrderData> m_orders = new List<WorkOrderData>();

    /// <summary>
    /// Up to a_count orders offered at a_playerLevel (MinLevel at most that level) in
    /// a_environmentType, leaving out those in a_exclude (may be null). The least used come first,
    /// by their UseCount in a_workOrderRecords (none or no record counts 0); equal counts keep data
    /// order.
    /// </summary>
    public List<WorkOrderData> GetOrdersQuery(int a_playerLevel, EnvironmentType a_environmentType, int a_count, List<WorkOrderRecord> a_workOrderRecords, List<WorkOrderData> a_exclude)
    {
        return m_orders
            .Where(order => order.MinLevel <= a_playerLevel && order.EnvironmentType == a_environmentType)
            .Where(order => a_exclude == null || !a_exclude.Contains(order))
            .OrderBy(order => GetUseCount(order.ID, a_workOrderRecords))
            .Take(a_count)
            .ToList();
    }

    /// <summary>
    /// The order with a_id, or null when there is none.
    /// </summary>
    public WorkOrderData GetOrderByID(string a_id)
    {
        return m_orders.FirstOrDefault(order => order.ID == a_id);
    }

    private int GetUseCount(string a_workOrderId, List<WorkOrderRecord> a_workOrderRecords)
    {
        if (a_workOrderRecords == null)
        {
            return 0;
        }

        WorkOrderRecord record = a_workOrderRecords.FirstOrDefault(entry => entry.WorkOrderId == a_workOrderId);
        return record == null ? 0 : record.UseCount;
    }
}
