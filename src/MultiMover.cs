using UnityEngine;

/// <summary>
/// Base component of the movers that move several objects together (coins, for one). It adds no
/// members of its own: a subclass only gives its movers their own component type.
/// </summary>
public class MultiMover : MonoBehaviour
{
}
