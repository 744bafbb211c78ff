/*
 * Abstract consumable base adding a reward-increase flag, default true, and a reward multiplier,
 * default 1.
 */
using System;

[Serializable]
public abstract class BeanConsumableGameItem : GCConsumableGameItem
{
    public bool m_canValueBeIncreasedAsReward = true;
    public float m_rewardedMultiplerFactor = 1.0f;
}
