/*
 * Bean consumable token listed under Tokens/HandlingUpgradeToken.
 */
using System;

[Serializable]
public class TokenHandlingConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Tokens/HandlingUpgradeToken"; }
    }
}
