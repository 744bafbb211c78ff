/// <summary>
/// One rolled loot item, and whether it is the roll gated behind an ad.
/// </summary>
public class LootResult
{
    public GCGameItemBase Item;
    public bool           HasAd;
}
