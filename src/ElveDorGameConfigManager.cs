using UnityEngine;

/// <summary>
/// Holds the item catalogue and the game config. The scene's one is the GameConfigService.
/// </summary>
public class ElveDorGameConfigManager : MonoBehaviour
{
    [SerializeField]
    private GameItemsConfig m_gameItemsConfig;
    [SerializeField]
    private ElveDorGameConfig m_gameConfig;

    /// <summary>
    /// The item catalogue and what the player owns.
    /// </summary>
    public GameItemsConfig GameItemConfig
    {
        get { return m_gameItemsConfig; }
    }

    /// <summary>
    /// The game config.
    /// </summary>
    public ElveDorGameConfig GameConfigData
    {
        get { return m_gameConfig; }
    }
}
