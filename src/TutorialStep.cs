/// <summary>
/// The tutorial steps. Each is complete once its tutorial item (GameConfig.TutorialItems) is
/// owned.
/// </summary>
public enum TutorialStep
{
    STORY_RUN,
    ORDER_BOARD_TIP_POPUP,
    ORDER_DELIVERY_TIP,
    ORDER_SPECIAL_DELIVERY,
    ORDER_SPECIAL_CLEARED,
    LEVEL_UP,
    SECOND_SPECIAL_DELIVERY,
    BOOSTER_MACHINE
}
