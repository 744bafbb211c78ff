using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every stack of the game (shipped in Data/stacks.json as {"m_stacks": [...]}).
/// </summary>
public class StackData : ScriptableObject
{
    public List<Stack> m_stacks = new List<Stack>();

    /// <summary>
    /// The stack with a_id, or null when there is none.
    /// </summary>
    public Stack GetStackByID(string a_id)
    {
        return m_stacks.FirstOrDefault(stack => stack.ID == a_id);
    }
}
