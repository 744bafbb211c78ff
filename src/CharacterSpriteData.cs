using UnityEngine;

/// <summary>
/// The sprites of a work order's character that the map shows: the character and its house.
/// </summary>
public class CharacterSpriteData
{
    public Sprite CharacterSprite { get; set; }
    public Sprite HouseSprite { get; set; }
}
