/// <summary>
/// The tutorial tip to show; NONE hides the tips.
/// </summary>
public enum TutorialTip
{
    NONE,
    ORDER_DELIVERY,
    ORDER_SPECIAL,
    UPGRADE_LEVEL
}
