/*
 * Consumable power-up item listed in the editor under Powerups/JumpGlide.
 */
using System;

[Serializable]
public class JumpGlideConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Powerups/JumpGlide"; }
    }
}  
