/*
 * Non-consumable upgrade item listed under Upgrades/Handling.
 */
using System;

[Serializable]
public class UpgradeHandlingNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Upgrades/Handling"; }
    }
}
