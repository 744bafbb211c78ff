using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The maps of the game.
/// </summary>
public class MapDataRepository : ScriptableObject
{
    public List<MapData> m_maps = new List<MapData>();

    /// <summary>
    /// The map with a_id, or null when there is none.
    /// </summary>
    public MapData GetMapDataByID(string a_id)
    {
        return m_maps.FirstOrDefault(map => map.ID == a_id);
    }
}
