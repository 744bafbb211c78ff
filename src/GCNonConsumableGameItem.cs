using System;

/// <summary>
/// An item that is owned or not; granting it again changes nothing.
/// </summary>
[Serializable]
public abstract class GCNonConsumableGameItem : GCGameItemBase
{
}
