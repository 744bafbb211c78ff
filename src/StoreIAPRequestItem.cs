/*
 * Bean consumable describing a store IAP request. The name goes into the editor name and the value
 * is set to zero. Only hard-currency bundled items are kept, by ID, and each other item is logged
 * with a warning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StoreIAPRequestItem : BeanConsumableGameItem
{
    public StoreIAPRequestItem()
    {

    }

    public StoreIAPRequestItem(string a_itemName, GCGameItemBase[] a_bundledItems)
    {
        m_editorName = a_itemName;
        m_value = 0;
        m_itemType = GetType() + string.Empty;
        m_bundledItemsData = new List<BundledItemData>();
        for (int i = 0; i < a_bundledItems.Length; i++)
        {

            // Only the currency type is checked, so a consumable hard-currency item is accepted
            // here too.
            if (a_bundledItems[i].CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
            {
                m_bundledItemsData.Add(new BundledItemData(a_bundledItems[i].ID));
            }
            else
            {
                Debug.LogWarning("Attempting a Store IAP Request on an item which isn't an IAP. "
                                 + a_bundledItems[i].EditorName + " " + a_bundledItems[i].ID);
            }
        }
    }

    public override string EditorItemTypeName
    {
        get { return "Store IAP Request Item"; }
    }
}  
