using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item of the catalogue. Its class is its kind: ItemType holds the class name (for example
/// "GemConsumable"), and the owned quantities of consumables are counted per class.
/// </summary>
[Serializable]
public abstract class GCGameItemBase
{
    /// <summary>
    /// One item held by a bundle, by its ID. Granting the bundle grants each of them.
    /// </summary>
    [Serializable]
    public class BundledItemData
    {
        [SerializeField]
        private string m_itemID;

        /// <summary>
        /// An empty parameterless constructor, so serializers can create instances.
        /// </summary>
        public BundledItemData()
        {

        }

        public BundledItemData(string a_itemID)
        {
            m_itemID = a_itemID;
        }

        /// <summary>
        /// The ID of the bundled item.
        /// </summary>
        public string ItemID
        {
            get { return m_itemID; }
        }
    }

    [SerializeField]
    protected string m_id;
    [SerializeField]
    protected string m_name;
    [SerializeField]
    protected string m_editorName;
    [SerializeField]
    protected string m_description;
    [SerializeField]
    protected string m_itemType;
    [SerializeField]
    protected GameItemsConfig.CurrencyType m_currencyType;
    [SerializeField]
    protected List<string> m_softCurrencyType = new List<string>();
    [SerializeField]
    protected List<int> m_softCurrencyCost = new List<int>();
    [SerializeField]
    protected List<BundledItemData> m_bundledItemsData = new List<BundledItemData>();

    protected GCGameItemBase()
    {
        m_itemType = GetType() + string.Empty;
    }

    /// <summary>
    /// The item's kind as the editor lists it.
    /// </summary>
    public abstract string EditorItemTypeName { get; }

    public string ID
    {
        get { return m_id; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public string EditorName
    {
        get { return m_editorName; }
    }

    public string Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// The item's class name, for example "GoldConsumable".
    /// </summary>
    public string ItemType
    {
        get { return m_itemType; }
    }

    /// <summary>
    /// True for consumables (counted by quantity), false for non-consumables (owned or not).
    /// </summary>
    public bool IsConsumable
    {
        get { return this is GCConsumableGameItem; }
    }

    /// <summary>
    /// Hard currency is paid through the store; soft currency with the costs below.
    /// </summary>
    public GameItemsConfig.CurrencyType CurrencyType
    {
        get { return m_currencyType; }
    }

    /// <summary>
    /// The class names of the currencies the item costs, matched by index with SoftCurrencyCost.
    /// </summary>
    public List<string> SoftCurrencyType
    {
        get { return m_softCurrencyType; }
    }

    /// <summary>
    /// The amount of each currency in SoftCurrencyType that one item costs.
    /// </summary>
    public List<int> SoftCurrencyCost
    {
        get { return m_softCurrencyCost; }
    }

    /// <summary>
    /// The items this one bundles; empty for an item that bundles nothing.
    /// </summary>
    public List<BundledItemData> BundleItemsData
    {
        get { return m_bundledItemsData; }
    }
}
