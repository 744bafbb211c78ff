/// <summary>
/// The service that gives scripts the item catalogue and the game config. On Awake the catalogue
/// is read and what the player owns is loaded.
/// </summary>
public class GameConfigService : ElveDorGameConfigManager
{
    /// <summary>
    /// The game config (the same as GameConfigData).
    /// </summary>
    public ElveDorGameConfig GameConfig
    {
        get { return GameConfigData; }
    }

    private void Awake()
    {
        GameItemConfig.Init(ServiceLocator.GetService<GameBalanceService>().Data.StartingBoosterTokens);
    }
}
