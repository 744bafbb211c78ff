/// <summary>
/// The end of the vehicle shown on the cosmetics screen. FRONT is the value 0, so the screen starts
/// on the front and asking for the front first changes nothing.
/// </summary>
public enum SideOfCar
{
    FRONT,
    REAR
}
