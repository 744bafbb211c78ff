// Stand-in for the studio's leaderboard client: the score providers (the Argo server's
// leaderboards and the phone's own). The server's leaderboards are loaded when it is made.
using System.Collections.Generic;
using System.Linq;
using PriraRen.Skeleton.Scores.Providers;

namespace PriraRen.Skeleton.Scores.Managers
{
    /// <summary>
    /// Gives access to the score providers and posts scores to all of them.
    /// </summary>
    public class ScoreManager
    {
        private static ScoreManager s_instance;

        private readonly List<AbstractScoreProvider> m_providers;

        private ScoreManager()
        {
            AppScoreProvider appScoreProvider = new AppScoreProvider();
            m_providers = new List<AbstractScoreProvider> { appScoreProvider, new NativeScoreProvider() };
            appScoreProvider.LoadLeaderboardConfigs();
        }

        /// <summary>
        /// The one score manager, made on first use.
        /// </summary>
        public static ScoreManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ScoreManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// The provider of type T.
        /// </summary>
        public T GetProvider<T>() where T : AbstractScoreProvider
        {
            return m_providers.OfType<T>().First();
        }

        /// <summary>
        /// The leaderboard of kind a_scoreType loaded by provider T, or null when it has none.
        /// </summary>
        public LeaderboardData GetLeaderboardData<T>(ScoreTypeEnum a_scoreType) where T : AppScoreProvider
        {
            return GetProvider<T>().GetLeaderboardData(a_scoreType);
        }

        /// <summary>
        /// Posts a_score to every provider.
        /// </summary>
        public void LogScore(int a_score)
        {
            foreach (AbstractScoreProvider provider in m_providers)
            {
                provider.LogScore(a_score);
            }
        }
    }
}
