using System;
using UnityEngine;

/// <summary>
/// A place on the map where a lost package may appear. It announces itself each time it is
/// placed (enabled) through OnSpawnPointPlaced.
/// </summary>
public class LostPackageSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// Raised with the spawn point when it is placed.
    /// </summary>
    public static event Action<LostPackageSpawnPoint> OnSpawnPointPlaced;

    private void OnEnable()
    {
        if (OnSpawnPointPlaced != null)
        {
            OnSpawnPointPlaced(this);
        }
    }
}
