/// <summary>
/// What the order board shows for a slot holding a refill timer.
/// </summary>
public class TimerSlotUIDataItem : ISlotable
{
    /// <summary>
    /// Index of the slot in the player's slot list.
    /// </summary>
    public int SlotIndex { get; set; }

    /// <summary>
    /// Time left until the timer finishes, as a TimeSpan string ("01:30:00"; "00:00:00" once it
    /// has finished).
    /// </summary>
    public string TimeToWait { get; set; }

    /// <summary>
    /// A timer holds no work order: always string.Empty.
    /// </summary>
    public string WorkOrderID
    {
        get { return string.Empty; }
    }
}
