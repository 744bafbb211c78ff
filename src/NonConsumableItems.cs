using System;

/// <summary>
/// The store's non-consumable items.
/// </summary>
[Serializable]
public class NonConsumableItems
{
    public GCGameItemReference RemoveAds;
    public GCGameItemReference VipPass;
}
