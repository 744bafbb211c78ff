using System;

/// <summary>
/// Names one catalogue item by its ID.
/// </summary>
[Serializable]
public class GCGameItemReference
{
    public string m_itemID;
}
