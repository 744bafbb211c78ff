/*
 * Non-consumable purchase item listed under NonConsumables in the editor.
 */
using System;

[Serializable]
public class NonConsumablePurchases : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "NonConsumables"; }
    }
}  
