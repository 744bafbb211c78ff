using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level editor's materials, one set per EnvironmentType.
/// </summary>
public class LevelEditorMatRepository : ScriptableObject
{
    public List<LevelEditorMatData> m_materials = new List<LevelEditorMatData>();

    /// <summary>
    /// The material set of a_environmentType, or null when there is none.
    /// </summary>
    public LevelEditorMatData GetEnvironmentByType(EnvironmentType a_environmentType)
    {
        return m_materials.FirstOrDefault(materials => materials.EnvironmentType == a_environmentType);
    }
}
