using UnityEngine;

/// <summary>
/// What the order board shows for a slot holding a work order.
/// </summary>
public class WorkOrderUIDataItem : ISlotable
{
    /// <summary>
    /// Index of the slot in the player's slot list.
    /// </summary>
    public int SlotIndex { get; set; }

    /// <summary>
    /// The order shown.
    /// </summary>
    public WorkOrderData WorkOrder { get; set; }

    /// <summary>
    /// The character who placed the order.
    /// </summary>
    public Character Character { get; set; }

    /// <summary>
    /// The sprite of the order's environment.
    /// </summary>
    public Sprite EnvironmentSprite { get; set; }

    /// <summary>
    /// Number of packages in the order's stack.
    /// </summary>
    public int PackageCount { get; set; }

    public bool HasSpecialPackage { get; set; }

    /// <summary>
    /// Index in the stack of the special package (valid while HasSpecialPackage).
    /// </summary>
    public int SpecialPackageIndex { get; set; }

    /// <summary>
    /// True for the order the player completed in the last run.
    /// </summary>
    public bool IsCompletedViaRun { get; set; }

    public string WorkOrderID
    {
        get { return WorkOrder.ID; }
    }
}
