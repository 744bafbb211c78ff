using System;

/// <summary>
/// Names one shop list of the item catalogue by its ID (see GameItemsConfig.GetShopItems).
/// </summary>
[Serializable]
public class GCConfigReference
{
    public string m_configID;
}
