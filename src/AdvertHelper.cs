/// <summary>
/// Keeps LastShownAdvertTime as one static float shared program-wide, starting at zero.
/// </summary>
public class AdvertHelper
{
    public static float LastShownAdvertTime = 0;
}
