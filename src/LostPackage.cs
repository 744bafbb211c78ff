using System;
using UnityEngine;

/// <summary>
/// A lost package lying on the track. Each frame it checks whether the vehicle has reached it
/// (its x within m_collisionRadius of the package's) and, if so, raises OnVehicleCollision.
/// </summary>
public class LostPackage : MonoBehaviour
{
    /// <summary>
    /// Raised with the package when a vehicle collides with it.
    /// </summary>
    public static event Action<LostPackage> OnVehicleCollision;

    [SerializeField]
    private float m_collisionRadius = 0.5f;

    private void Update()
    {
        VehicleManager vehicleManager = FindObjectOfType<VehicleManager>();
        if (vehicleManager == null)
        {
            return;
        }

        // The vehicle drives along x through whatever lies on the track, so only x is compared.
        if (Mathf.Abs(vehicleManager.transform.position.x - transform.position.x) <= m_collisionRadius)
        {
            if (OnVehicleCollision != null)
            {
                OnVehicleCollision(this);
            }
        }
    }
}
