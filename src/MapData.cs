using System;

/// <summary>
/// One map a work order is driven on, known by its ID.
/// </summary>
[Serializable]
public class MapData
{
    public string ID;
}
