/*
 * Bean consumable currency item listed under Currencies/LostPackage.
 */
using System;

[Serializable]
public class LostPackageConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Currencies/LostPackage"; }
    }
}
