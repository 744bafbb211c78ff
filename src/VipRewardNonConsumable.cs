/*
 * Non-consumable VIP reward that exposes its inspector-set reward type, level and icon image names
 * through read-only properties. The list property returns the stored list itself, so callers can
 * change its contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VipRewardNonConsumable : GCNonConsumableGameItem
{
    [SerializeField] private EVipRewardType m_vipRewardType;
    [SerializeField] private int m_level;
    [SerializeField] private List<string> m_iconImageNames;

    public override string EditorItemTypeName => "VipReward";
    public EVipRewardType VipRewardType => m_vipRewardType;
    public int Level => m_level;
    public List<string> IconImageNames => m_iconImageNames;
}
