using System;
using UnityEngine;

/// <summary>
/// One order-board slot of the player save. A slot is empty (the default), holds a work order
/// (WorkOrderId not empty) or a refill timer (StartTime not 0). A work order may carry a special
/// package at an index of its stack.
/// </summary>
[Serializable]
public class PlayerSlotData
{
    [SerializeField]
    private string m_workOrderId = string.Empty;
    [SerializeField]
    private long m_startTime;
    [SerializeField]
    private bool m_hasSpecialPackage;
    [SerializeField]
    private int m_specialPackageIndex;

    /// <summary>
    /// ID of the work order in the slot, string.Empty when there is none.
    /// </summary>
    public string WorkOrderId
    {
        get { return m_workOrderId; }
    }

    /// <summary>
    /// True when the work order carries a special package.
    /// </summary>
    public bool HasSpecialPackage
    {
        get { return m_hasSpecialPackage; }
    }

    /// <summary>
    /// Index in the order's stack of the special package (valid while HasSpecialPackage).
    /// </summary>
    public int SpecialPackageIndex
    {
        get { return m_specialPackageIndex; }
    }

    /// <summary>
    /// Start of the refill timer as a UTC file time; 0 when the slot holds no timer.
    /// </summary>
    public long StartTime
    {
        get { return m_startTime; }
    }

    public bool IsTimer()
    {
        return m_startTime != 0;
    }

    public bool IsWorkOrder()
    {
        return m_workOrderId != string.Empty;
    }

    /// <summary>
    /// True when the slot holds neither a work order nor a timer.
    /// </summary>
    public bool IsEmpty()
    {
        return !IsTimer() && !IsWorkOrder();
    }

    /// <summary>
    /// Takes everything out of the slot (order, timer, special package), so it is empty and can be
    /// filled again.
    /// </summary>
    public void SetUnavailable()
    {
        m_workOrderId = string.Empty;
        m_startTime = 0;
        ClearSpecialPackage();
    }

    /// <summary>
    /// Puts the order a_workOrderId into the slot, replacing any timer.
    /// </summary>
    public void SetWorkOrder(string a_workOrderId)
    {
        m_workOrderId = a_workOrderId;
        m_startTime = 0;
    }

    /// <summary>
    /// Turns the slot into a refill timer started at a_startFileTimeUtc, replacing any order.
    /// </summary>
    public void SetTimer(long a_startFileTimeUtc)
    {
        m_workOrderId = string.Empty;
        m_startTime = a_startFileTimeUtc;
    }

    /// <summary>
    /// Puts a special package at a_packageIndex of the order's stack.
    /// </summary>
    public void SetSpecialPackage(int a_packageIndex)
    {
        m_hasSpecialPackage = true;
        m_specialPackageIndex = a_packageIndex;
    }

    public void ClearSpecialPackage()
    {
        m_hasSpecialPackage = false;
        m_specialPackageIndex = 0;
    }
}
