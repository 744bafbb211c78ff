/*
 * Serializable counters that UserPropertyEventHelper persists through its DataFactory and reports
 * as user properties.
 */
using System;
using UnityEngine;

[Serializable]
public class UserPropertyEventHelperData
{
    public int m_iapCount;
    public float m_usdSpent;
    public int m_rewardedAdCount;
    public int m_interstitialAdCount;
    public int m_gemsSpent;
    public int m_totalLootboxesOpened;
    public int m_requestAttemptsCount;
}
