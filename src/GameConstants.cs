/// <summary>
/// Fixed values of the game.
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// Asset name of the tutorial sprite atlas in the asset bundles.
    /// </summary>
    public const string TUTORIAL_SPRITE_ATLAS = "TutorialSpriteAtlas";

    /// <summary>
    /// File name of the shared screenshot, written under Application.persistentDataPath.
    /// </summary>
    public const string SCREENSHOT_FILE_NAME = "screenshot.png";

    /// <summary>
    /// Most booster tokens a player holds; the refill timer stops there. The shipped balance data's
    /// MaxBoosterTokens holds the same number.
    /// </summary>
    public const int MAX_AMOUNT_OF_BOOSTER_TOKENS = 3;

    /// <summary>
    /// Most boosters the booster machine offers and a run can equip.
    /// </summary>
    public const int AMOUNT_OF_BOOSTERS_UNLOCKABLE = 3;

    /// <summary>
    /// Number of slots on the order board.
    /// </summary>
    public const int ORDER_BOARD_SLOTS = 3;
}
