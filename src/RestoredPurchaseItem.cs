/*
 * Consumable wrapper built from a purchase name and its bundled items. It sets its own value to
 * zero and keeps only the IDs of bundled items that are both non-consumable and hard currency,
 * logging a warning for each other item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RestoredPurchaseItem : GCConsumableGameItem
{
    public RestoredPurchaseItem()
    {

    }

    public RestoredPurchaseItem(string a_itemName, GCGameItemBase[] a_bundledItems)
    {
        m_name = a_itemName;
        m_value = 0;
        // Stores the runtime type's string form, produced by concatenating it with an empty
        // string.
        m_itemType = GetType() + string.Empty;
        m_bundledItemsData = new List<BundledItemData>();
        for (int i = 0; i < a_bundledItems.Length; i++)
        {
            
            // Both conditions must hold. A consumable or non-hard-currency item is logged and
            // skipped, so an input with no qualifying items leaves an empty list.
            if (!a_bundledItems[i].IsConsumable && 
                a_bundledItems[i].CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
            {
                m_bundledItemsData.Add(new BundledItemData(a_bundledItems[i].ID));
            }
            else
            {
                Debug.LogWarning("Attempting to restore an item which isn't NonConsumable/IAP. "
                                 + a_bundledItems[i].EditorName + " " + a_bundledItems[i].ID);
            }
        }
    }

    public override string EditorItemTypeName
    {
        get { return "Restored Purchase Item"; }
    }
}  
