/*
 * Non-consumable game item whose editor type name files it under Areas.
 */
using System;

[Serializable]
public class AreaNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Areas"; }
    }
}  
