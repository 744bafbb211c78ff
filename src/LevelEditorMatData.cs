using System;
using UnityEngine;

/// <summary>
/// The materials the level editor puts on one environment: the track materials and the
/// background and midground layers.
/// </summary>
[Serializable]
public class LevelEditorMatData
{
    public EnvironmentType EnvironmentType;

    public Material FinishMaterial;
    public Material StartMaterial;
    public Material TopMaterial;
    public Material FrontMaterial;
    public Material FrontStartMaterial;
    public Material BackgroundMaterial;
    public Material MidgroundMaterial;
}
