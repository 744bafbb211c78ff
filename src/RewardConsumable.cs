/*
 * Reward consumable whose AddBundledItems replaces the bundled data with one entry per item ID, in
 * list order, and clears Origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class RewardConsumable : GCConsumableGameItem
{
    public string Origin;

    public override string EditorItemTypeName
    {
        get { return "Items/Reward"; }
    }

    public void AddBundledItems(List<GCGameItemBase> a_items)
    {
        List<BundledItemData> data = a_items.Select(t => new BundledItemData(t.ID)).ToList();
        m_bundledItemsData = data;
        Origin = String.Empty;
    }
}
