/*
 * Bean consumable currency item listed under Currencies/XP.
 */
using System;

[Serializable]
public class XPConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Currencies/XP"; }
    }
}
