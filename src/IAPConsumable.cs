/*
 * Bean consumable store item with a discount value that defaults to 60.
 */
using System;

[System.Serializable]
public class IAPConsumable : BeanConsumableGameItem
{
    public Int32 m_discount = 60;

    public override string EditorItemTypeName
    {
        get { return "IAPitems/StoreItem"; }
    }
}
