using PriraRen.Util;
using UnityEngine;

/// <summary>
/// The service that keeps the player's progress, saved as GamePlayerData under
/// Application.persistentDataPath and read back on Awake.
/// </summary>
public class GamePlayerService : MonoBehaviour
{
    private const string c_fileName = "GamePlayerData";

    private DataFactory<GamePlayerData> m_data;

    /// <summary>
    /// The player's progress; changes are kept once Save is called.
    /// </summary>
    public GamePlayerData Data
    {
        get { return m_data.Data; }
        set { m_data.Data = value; }
    }

    /// <summary>
    /// Writes the player's progress to its file.
    /// </summary>
    public void Save()
    {
        m_data.Save(false);
    }

    /// <summary>
    /// The player's level.
    /// </summary>
    public int GetPlayerLevel()
    {
        return Data.PlayerLevel;
    }

    private void Awake()
    {
        m_data = new DataFactory<GamePlayerData>(c_fileName);
    }
}
