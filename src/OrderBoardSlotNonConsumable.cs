/*
 * Non-consumable order board slot item, listed under OrderBoard/OrderBoardSlot.
 */
using System;

[Serializable]
public class OrderBoardSlotNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "OrderBoard/OrderBoardSlot"; }
    }
}   
