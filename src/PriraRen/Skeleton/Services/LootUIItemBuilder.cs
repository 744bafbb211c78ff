using UnityEngine;
using PriraRen.Skeleton.Purchasing;

namespace PriraRen.Skeleton.Services
{
    /// <summary>
    /// Builds the loot box screen's item for each rolled item.
    /// </summary>
    public class LootUIItemBuilder : MonoBehaviour
    {
        /// <summary>
        /// The screen item of a_lootResult: the item, its name, how many it gives (a consumable's
        /// value, 1 for a non-consumable) and whether an advert unlocks it.
        /// </summary>
        public LootUIDataItem GetUIItem(LootResult a_lootResult)
        {
            LootUIDataItem lootUIDataItem = new LootUIDataItem();
            lootUIDataItem.Item = a_lootResult.Item;
            lootUIDataItem.Name = a_lootResult.Item.Name;
            lootUIDataItem.HasAd = a_lootResult.HasAd;

            GCConsumableGameItem consumableItem = a_lootResult.Item as GCConsumableGameItem;
            if (consumableItem != null)
            {
                lootUIDataItem.Amount = consumableItem.Value;
            }
            else
            {
                lootUIDataItem.Amount = 1;
            }

            return lootUIDataItem;
        }
    }
}
