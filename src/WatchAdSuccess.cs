/// <summary>
/// Called when the player has watched an advert through to the end for the booster machine button
/// held in a_item.
/// </summary>
public delegate void WatchAdSuccess(CraftableBoosterDataItem a_item);
