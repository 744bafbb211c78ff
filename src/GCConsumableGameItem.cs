using System;
using UnityEngine;

/// <summary>
/// An item owned by quantity: granting one adds its Value to the count of its class (a gold item
/// of Value 1000 adds 1000 gold).
/// </summary>
[Serializable]
public abstract class GCConsumableGameItem : GCGameItemBase
{
    [SerializeField]
    protected int m_value;

    /// <summary>
    /// The amount of its class one item grants.
    /// </summary>
    public int Value
    {
        get { return m_value; }
    }
}
