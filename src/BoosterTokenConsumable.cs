/*
 * Bean consumable currency item listed under Currencies/BoosterToken.
 */
using System;

[Serializable]
public class BoosterTokenConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Currencies/BoosterToken"; }
    }
}
