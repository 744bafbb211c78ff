using UnityEngine;

/// <summary>
/// The service that gives scripts the balance data.
/// </summary>
public class GameBalanceService : MonoBehaviour
{
    [SerializeField]
    private GameBalanceData m_gameBalanceData;

    /// <summary>
    /// The balance data.
    /// </summary>
    public GameBalanceData Data
    {
        get { return m_gameBalanceData; }
    }
}
