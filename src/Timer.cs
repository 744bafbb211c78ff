using UnityEngine;

/// <summary>
/// Base component of the timers shown in the game (countdowns, for one). It adds no members of its
/// own: a subclass only gives its timers their own component type.
/// </summary>
public class Timer : MonoBehaviour
{
}
