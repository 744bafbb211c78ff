/*
 * Non-consumable upgrade item listed under Upgrades/Bonus Gold.
 */
using System;

[Serializable]
public class UpgradeBonusGoldNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Upgrades/Bonus Gold"; }
    }
}  
