/*
 * Non-consumable upgrade item listed under Upgrades/Stack Freeze.
 */
using System;

[Serializable]
public class UpgradeStackFreezeNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Upgrades/Stack Freeze"; }
    }
} 
