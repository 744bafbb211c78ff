using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's entries (Data/shop_data.json holds the shipped ones) and the config manager whose
/// catalogue they show.
/// </summary>
public class ShopData : ScriptableObject
{
    /// <summary>
    /// One entry per catalogue item the shop shows.
    /// </summary>
    public List<ShopDataItem> ShopDataItems = new List<ShopDataItem>();

    /// <summary>
    /// The scene's config manager (the GameConfigService).
    /// </summary>
    public ElveDorGameConfigManager GameConfigManager;
}
