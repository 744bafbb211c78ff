using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of one environment: the track materials and the scrolling background layers (slot 0
/// the background, slot 1 the midground).
/// </summary>
[Serializable]
public class EnvironmentData
{
    /// <summary>
    /// The material of one scrolling background layer.
    /// </summary>
    [Serializable]
    public class ScrollingBackgroundData
    {
        public Material Material;
    }

    public EnvironmentType EnvironmentType;

    public Material FinishMaterial;
    public Material StartMaterial;
    public Material TopMaterial;
    public Material FrontMaterial;
    public Material FrontStartMaterial;

    public List<ScrollingBackgroundData> ScrollingBackgroundsData = new List<ScrollingBackgroundData>();
}
