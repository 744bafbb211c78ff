/*
 * Declares CountdownTimer as a Timer subclass that adds no members of its own.
 */
using UnityEngine;

public class CountdownTimer : Timer
{

}
