/*
 * Bean consumable token listed under Tokens/GripUpgradeToken.
 */
using System;

[Serializable]
public class TokenGripConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Tokens/GripUpgradeToken"; }
    }
}
