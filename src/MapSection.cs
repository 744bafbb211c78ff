/*
 * Holds the map, start, end, depot and reward objects of one map section.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapSection
{
    public GameObject Map;

    public GameObject MapStart;

    public GameObject MapEnd;

    public GameObject Depot;

    public List<GameObject> Rewards = new List<GameObject>();
}
