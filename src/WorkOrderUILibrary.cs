using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Art the order board shows for work orders: one sprite per environment.
/// </summary>
public class WorkOrderUILibrary : ScriptableObject
{
    /// <summary>
    /// The sprite of one environment.
    /// </summary>
    [Serializable]
    public class EnvironmentSprite
    {
        public EnvironmentType EnvironmentType;
        public Sprite Sprite;
    }

    public List<EnvironmentSprite> m_environmentSprites = new List<EnvironmentSprite>();

    /// <summary>
    /// The sprite of a_environmentType, or null when the library has none.
    /// </summary>
    public Sprite GetSpriteByType(EnvironmentType a_environmentType)
    {
        EnvironmentSprite entry = m_environmentSprites.FirstOrDefault(environmentSprite => environmentSprite.EnvironmentType == a_environmentType);
        return entry == null ? null : entry.Sprite;
    }
}
