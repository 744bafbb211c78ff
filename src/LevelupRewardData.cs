using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The reward of every player level (Data/levelup_rewards.json holds the shipped ones). Each
/// level has one reward, of one of the three kinds, each kept in its own list.
/// </summary>
public class LevelupRewardData : ScriptableObject
{
    [SerializeField]
    private List<DefaultIncrementalLevelReward> m_defaultIncrementalLevelRewards = new List<DefaultIncrementalLevelReward>();

    [SerializeField]
    private List<GemLevelReward> m_gemLevelRewards = new List<GemLevelReward>();

    [SerializeField]
    private List<BoosterLevelReward> m_boosterLevelRewards = new List<BoosterLevelReward>();

    /// <summary>
    /// The reward of a_level, or null when no reward has that level.
    /// </summary>
    public AbstractLevelReward GetLevelReward(int a_level)
    {
        return GetAllRewards().FirstOrDefault(reward => reward.Level == a_level);
    }

    /// <summary>
    /// The booster rewards of a_playerLevel and every level below it, in level order.
    /// </summary>
    public List<BoosterLevelReward> GetAvailableBoosters(int a_playerLevel)
    {
        return m_boosterLevelRewards.Where(reward => reward.Level <= a_playerLevel)
            .OrderBy(reward => reward.Level)
            .ToList();
    }

    /// <summary>
    /// The environments opened by a_playerLevel and every level below it, in the order they open,
    /// each once.
    /// </summary>
    public List<EnvironmentType> GetAvailableEnvironments(int a_playerLevel)
    {
        return GetAllRewards().Where(reward => reward.Level <= a_playerLevel)
            .OrderBy(reward => reward.Level)
            .SelectMany(reward => reward.UnlockedEnvironments)
            .Distinct()
            .ToList();
    }

    private IEnumerable<AbstractLevelReward> GetAllRewards()
    {
        return m_defaultIncrementalLevelRewards.Cast<AbstractLevelReward>()
            .Concat(m_gemLevelRewards)
            .Concat(m_boosterLevelRewards);
    }
}
