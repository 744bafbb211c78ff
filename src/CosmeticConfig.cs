using System;
using UnityEngine;

/// <summary>
/// The look of one vehicle: a sprite per part and the trail prefab that VehicleSkinDisplay
/// instantiates behind it.
/// </summary>
[Serializable]
public class CosmeticConfig
{
    /// <summary>
    /// The body of the vehicle.
    /// </summary>
    public Sprite Skin;

    /// <summary>
    /// Used for both wheels.
    /// </summary>
    public Sprite Wheel;

    /// <summary>
    /// The item on the roof.
    /// </summary>
    public Sprite Topper;

    /// <summary>
    /// The interior.
    /// </summary>
    public Sprite Cabin;

    /// <summary>
    /// The base the topper sits on.
    /// </summary>
    public Sprite Arial;

    /// <summary>
    /// The driver's head.
    /// </summary>
    public Sprite BeanHead;

    /// <summary>
    /// The trail prefab; its root holds the ParticleSystem.
    /// </summary>
    public GameObject Trail;
}
