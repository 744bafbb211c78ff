using System;
using UnityEngine;

/// <summary>
/// A character who places work orders: the name orders refer to, the character's sprite and the
/// sprite of the house the packages go to.
/// </summary>
[Serializable]
public class Character
{
    public string Name;
    public Sprite Sprite;
    public Sprite HouseSprite;
}
