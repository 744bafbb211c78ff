using System;
using System.Collections.Generic;
using Normeno.SDK.Argo.Models;
using UnityEngine;

/// <summary>
/// What the player owns: a quantity per consumable class and the IDs of the owned
/// non-consumables. Init gives it the catalogue, which the owned-item lists are read against.
/// </summary>
[Serializable]
public class UserItemsData : BaseModel
{
    /// <summary>
    /// The owned quantity of one consumable class.
    /// </summary>
    [Serializable]
    public class ItemQuantity
    {
        public string m_itemType;
        public int m_quantity;
    }

    [SerializeField]
    private List<ItemQuantity> m_itemQuantities = new List<ItemQuantity>();
    [SerializeField]
    private List<string> m_ownedItemIDs = new List<string>();

    private List<GCGameItemBase> m_staticItemData = new List<GCGameItemBase>();

    /// <summary>
    /// Sets the catalogue (GameItemsConfig.StaticItemData) that owned IDs are resolved in.
    /// </summary>
    public void Init(List<GCGameItemBase> a_staticItemData)
    {
        m_staticItemData = a_staticItemData;
    }

    /// <summary>
    /// The owned quantity of consumable class T.
    /// </summary>
    public int GetItemQuantity<T>() where T : GCConsumableGameItem
    {
        return GetItemQuantity(typeof(T) + string.Empty);
    }

    /// <summary>
    /// The owned quantity of the consumable class named a_itemType.
    /// </summary>
    public int GetItemQuantity(string a_itemType)
    {
        ItemQuantity itemQuantity = m_itemQuantities.Find(t => t.m_itemType == a_itemType);
        return itemQuantity != null ? itemQuantity.m_quantity : 0;
    }

    /// <summary>
    /// Adds a_amount (negative to take away) to the owned quantity of the class a_itemType.
    /// </summary>
    public void AddItemQuantity(string a_itemType, int a_amount)
    {
        ItemQuantity itemQuantity = m_itemQuantities.Find(t => t.m_itemType == a_itemType);
        if (itemQuantity == null)
        {
            itemQuantity = new ItemQuantity { m_itemType = a_itemType };
            m_itemQuantities.Add(itemQuantity);
        }

        itemQuantity.m_quantity += a_amount;
    }

    /// <summary>
    /// The owned catalogue items of type T, in catalogue order.
    /// </summary>
    public List<T> GetItemsOwned<T>() where T : GCGameItemBase
    {
        List<T> itemsOwned = new List<T>();
        foreach (GCGameItemBase item in m_staticItemData)
        {
            if (item is T && m_ownedItemIDs.Contains(item.ID))
            {
                itemsOwned.Add((T)item);
            }
        }

        return itemsOwned;
    }

    /// <summary>
    /// True when the non-consumable with ID a_itemID is owned.
    /// </summary>
    public bool IsItemOwned(string a_itemID)
    {
        return m_ownedItemIDs.Contains(a_itemID);
    }

    /// <summary>
    /// Marks the non-consumable with ID a_itemID as owned.
    /// </summary>
    public void AddOwnedItem(string a_itemID)
    {
        if (!m_ownedItemIDs.Contains(a_itemID))
        {
            m_ownedItemIDs.Add(a_itemID);
        }
    }
}
