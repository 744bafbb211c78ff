/*
 * Bean consumable currency item listed in the editor under Currencies/Gold.
 */
using System;

[Serializable]
public class GoldConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Currencies/Gold"; }
    }
}
