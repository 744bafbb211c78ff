using System;

/// <summary>
/// A level reward that gives gems (GemReward), which its button texts show.
/// </summary>
[Serializable]
public class GemLevelReward : AbstractLevelReward
{
}
