/*
 * Consumable loot box item that carries its LootBoxType, listed under LootBox/LootBox.
 */
using System;

[Serializable]
public class LootBoxConsumable : GCConsumableGameItem
{
    public LootBoxType Type;

    public override string EditorItemTypeName
    {
        get { return "LootBox/LootBox"; }
    }
}
