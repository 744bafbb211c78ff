/// <summary>
/// One item the order board shows in a slot: a work order or a refill timer.
/// </summary>
public interface ISlotable
{
    /// <summary>
    /// ID of the work order in the slot; empty for a timer.
    /// </summary>
    string WorkOrderID { get; }
}
