/*
 * Non-consumable item listed in the editor under IAPitems/RemoveAds.
 */
using System;

[Serializable]
public class RemoveAdsNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "IAPitems/RemoveAds"; }
    }
}  
