using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every character of the game (shipped in Data/characters.json as {"m_characters": [...]}).
/// </summary>
public class CharacterData : ScriptableObject
{
    public List<Character> m_characters = new List<Character>();

    /// <summary>
    /// The character named a_name, or null when there is none.
    /// </summary>
    public Character GetCharacterByName(string a_name)
    {
        return m_characters.FirstOrDefault(character => character.Name == a_name);
    }
}
