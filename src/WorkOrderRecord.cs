using System;
using UnityEngine;

/// <summary>
/// How many times a work order has been handed out to the player. Kept in the player save.
/// </summary>
[Serializable]
public class WorkOrderRecord
{
    [SerializeField]
    private string m_workOrderId = string.Empty;
    [SerializeField]
    private int m_useCount;

    /// <summary>
    /// ID of the work order counted.
    /// </summary>
    public string WorkOrderId
    {
        get { return m_workOrderId; }
        set { m_workOrderId = value; }
    }

    /// <summary>
    /// Times the order has been handed out.
    /// </summary>
    public int UseCount
    {
        get { return m_useCount; }
        set { m_useCount = value; }
    }
}
