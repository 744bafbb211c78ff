/// <summary>
/// An item that changes a part of the vehicle.
/// </summary>
public interface ICosmeticItem
{
    /// <summary>
    /// The part of the vehicle the item changes.
    /// </summary>
    CosmeticType CosmeticType { get; }
}
