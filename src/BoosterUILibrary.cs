using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The booster icons, one per BoosterType, listed in the enum's order.
/// </summary>
public class BoosterUILibrary : ScriptableObject
{
    [SerializeField]
    private List<Sprite> m_boosterSprites = new List<Sprite>();

    /// <summary>
    /// The icon of a_type.
    /// </summary>
    public Sprite GetSpriteByType(BoosterType a_type)
    {
        return m_boosterSprites[(int)a_type];
    }
}
