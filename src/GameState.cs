/// <summary>
/// The states of the game's state machine. Value 0, NONE, is the state before any other is
/// entered; it is none of the menu states ScreensManager keeps. The names are sent to analytics in
/// lower case.
/// </summary>
public enum GameState
{
    NONE,
    TUTORIAL_INTRO,
    TUTORIAL_OUTRO,
    TUTORIAL_PLAY,
    MENU_WORKORDER_SELECT,
    MENU_SETTINGS,
    MENU_LEADERBOARD,
    MENU_SHOP,
    MENU_VEHICLE_UPGRADE,
    GAME_PLAY,
    GAME_PAUSE,
    GAME_FAIL,
    VIP
}
