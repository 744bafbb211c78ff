using UnityEngine;

/// <summary>
/// Lets screens outside the vehicle preview act on it without holding the display themselves.
/// </summary>
public class VehicleSkinMediator : MonoBehaviour
{
    [SerializeField]
    private VehicleSkinDisplay m_vehicleSkinDisplay;

    /// <summary>
    /// Plays the trail of the vehicle this mediator holds.
    /// </summary>
    public void ShowTrail()
    {
        m_vehicleSkinDisplay.ShowTrail();
    }
}
