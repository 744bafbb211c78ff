using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The environments of the game, one per EnvironmentType.
/// </summary>
public class EnvironmentRepository : ScriptableObject
{
    public List<EnvironmentData> m_environments = new List<EnvironmentData>();

    /// <summary>
    /// The environment of a_environmentType (the object held here, so changes to it stay), or null
    /// when there is none.
    /// </summary>
    public EnvironmentData GetEnvironmentByType(EnvironmentType a_environmentType)
    {
        return m_environments.FirstOrDefault(environment => environment.EnvironmentType == a_environmentType);
    }
}
