using UnityEngine;

/// <summary>
/// Starts boosters during a run, through the run's BoosterManager.
/// </summary>
public class BoosterLauncher : MonoBehaviour
{
    [SerializeField]
    private BoosterManager m_boosterManager;

    /// <summary>
    /// Activates a_boosterType for the run: the booster manager marks it active and used.
    /// </summary>
    public void Activate(BoosterType a_boosterType)
    {
        m_boosterManager.SetBoosterActive(a_boosterType, true);
    }
}
