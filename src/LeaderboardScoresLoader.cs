/*
 * Loads leaderboard data for a chosen tab and reports it through a callback with a status. Load
 * stores the callback and tab, then opens the native global leaderboard, asks AppScoreProvider to
 * retry a failed config or score load, or reports at once. While enabled, the provider's
 * LeaderboardStatus events re-enter LoadHandler, so a retry's outcome reaches the same callback.
 * LoadHandler checks login, then accessibility, then provider and data status, in that order.
 */
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores.Managers;
using PriraRen.Skeleton.Scores.Providers;

using System;
using UnityEngine;
using PriraRen.Skeleton.Scores;

public class LeaderboardScoresLoader : MonoBehaviour
{
    private LeaderboardData      m_leaderboardData;
    private AppScoreProvider     m_appScoreProvider;
    private LeaderboardTabs      m_leaderboardTab;
    
    /// <summary>
    /// Kept after Load, so every later status event reports to the most recent callback.
    /// </summary>
    private Action<LeaderboardData, LeaderboardStatusEnum> m_callback;

    private void Awake()
    {
        m_appScoreProvider  = ScoreManager.Instance.GetProvider<AppScoreProvider>();
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, paired with the removal in OnDisable.
        m_appScoreProvider.LeaderboardStatus += LoadHandler;
    }

    private void OnDisable()
    {
        m_appScoreProvider.LeaderboardStatus -= LoadHandler;
    }

    public void Load(Action<LeaderboardData, LeaderboardStatusEnum> a_callback, LeaderboardTabs a_leaderboardTab)
    {
        m_callback = a_callback;
        m_leaderboardTab  = a_leaderboardTab;

        // The global tab opens the native view, and LoadHandler ignores it, so the callback is not
        // invoked for this tab.
        if (m_leaderboardTab == LeaderboardTabs.GLOBAL)
        {
            ShowGlobalLeaderboard();
        }
        else if (m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.CONFIG_FAILED)
        {
            // The retry's result arrives later through LeaderboardStatus, which calls LoadHandler.
            m_appScoreProvider.LoadLeaderboardConfigs();
        }
        else if (m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.SCORE_FAILED)
        {
            m_appScoreProvider.LoadLeaderboardScores();
        }
        else
        {
            LoadHandler();    
        }
    }

    private void ShowGlobalLeaderboard()
    {
        ScoreManager.Instance.GetProvider<NativeScoreProvider>().ShowLeaderboard();
    }

    private void LoadHandler()
    {
        // Status events that come before any Load, or while the global tab is shown, are ignored.
        if (m_callback == null || m_leaderboardTab == LeaderboardTabs.GLOBAL)
        {
            return;
        }
        
        // Login is checked first, so a logged-out user gets UNINITIALISED even if leaderboards are
        // inaccessible.
        if (!FacebookManager.Instance.IsLoggedIn)
        {
            m_callback(null, LeaderboardStatusEnum.UNINITIALISED);
        }
        else if (!ArgoManager.Instance.LeaderboardsAccessible())
        {
            m_callback(null, LeaderboardStatusEnum.UNAVAILABLE); 
        }
        else if (FacebookManager.Instance.IsLoggedIn && ArgoManager.Instance.LeaderboardsAccessible())
        {
            m_leaderboardData = GetLeaderboardData();
            
            // Null data, from a tab other than WEEKLY or FRIENDS, is reported as CONFIG_FAILED.
            if (m_leaderboardData == null || m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.CONFIG_FAILED)
            {
                m_callback(null, LeaderboardStatusEnum.CONFIG_FAILED);
            }
            else if (m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.SCORE_FAILED)
            {
                m_callback(null, LeaderboardStatusEnum.SCORE_FAILED);
            }
            else if (m_leaderboardData.CurrentStatus == LeaderboardStatusEnum.LOADING)
            {
                m_callback(null, LeaderboardStatusEnum.LOADING);              
            }
            else if(m_leaderboardData.CurrentStatus == LeaderboardStatusEnum.COMPLETE)
            {
                // Passes the provider's status, not the data's. A data status other than LOADING
                // or COMPLETE produces no callback.
                m_callback(m_leaderboardData, m_appScoreProvider.CurrentStatus); 
            }
        }
    }
    
    private LeaderboardData GetLeaderboardData()
    {
        LeaderboardData leaderboardData = null;

        if (m_leaderboardTab == LeaderboardTabs.WEEKLY)
        {
            leaderboardData = ScoreManager.Instance.GetLeaderboardData<AppScoreProvider>(ScoreTypeEnum.WEEKLY);
        }
        else if (m_leaderboardTab == LeaderboardTabs.FRIENDS)
        {
            leaderboardData = ScoreManager.Instance.GetLeaderboardData<AppScoreProvider>(ScoreTypeEnum.FRIENDS);
        }

        return leaderboardData;
    }
}
