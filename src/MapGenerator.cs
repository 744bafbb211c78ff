using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up the map being played: keeps its data, the environment it is dressed in and the sprites
/// of the order's character, and puts the environment's scrolling background materials on the
/// scrolling layers (layer 0 the background, layer 1 the midground).
/// </summary>
public class MapGenerator : MonoBehaviour
{
    [SerializeField]
    private List<ScrollingTexture> m_scrollingBackgrounds = new List<ScrollingTexture>();

    private EnvironmentData m_environmentData;
    private MapData m_mapData;
    private CharacterSpriteData m_characterSpriteData;

    /// <summary>
    /// Loads a_mapData dressed in a_environmentData with the character sprites
    /// a_characterSpriteData, replacing the map loaded before. Each scrolling layer gets the
    /// material of the environment's background entry with the same index.
    /// </summary>
    public void Load(EnvironmentData a_environmentData, MapData a_mapData, CharacterSpriteData a_characterSpriteData)
    {
        m_environmentData = a_environmentData;
        m_mapData = a_mapData;
        m_characterSpriteData = a_characterSpriteData;

        for (int i = 0; i < m_scrollingBackgrounds.Count && i < m_environmentData.ScrollingBackgroundsData.Count; ++i)
        {
            m_scrollingBackgrounds[i].SetMaterial(m_environmentData.ScrollingBackgroundsData[i].Material);
        }
    }
}
