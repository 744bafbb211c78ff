/// <summary>
/// Serves sprites loaded at run time from the asset bundles (loot boxes, loot tools, VIP reward
/// icons). It fetches them from the AssetVendor as StandaloneSpriteRepository does; its own type is
/// what callers look it up by.
/// </summary>
public class DynamicSpriteRepository : StandaloneSpriteRepository
{
}
