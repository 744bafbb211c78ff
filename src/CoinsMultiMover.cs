/*
 * Declares CoinsMultiMover as a MultiMover subclass that adds no members.
 */
using UnityEngine;

public class CoinsMultiMover : MultiMover
{
}
