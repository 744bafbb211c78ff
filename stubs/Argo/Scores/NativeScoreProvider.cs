// Stand-in for the phone's own leaderboard service (the platform's game service). There is no
// platform UI here: posted scores are kept and showing the leaderboard is counted and logged.
using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.Skeleton.Scores.Providers
{
    /// <summary>
    /// The phone's own leaderboard.
    /// </summary>
    public class NativeScoreProvider : AbstractScoreProvider
    {
        private readonly List<int> m_postedScores = new List<int>();

        /// <summary>
        /// The scores posted, oldest first.
        /// </summary>
        public IReadOnlyList<int> PostedScores
        {
            get { return m_postedScores; }
        }

        /// <summary>
        /// How many times the leaderboard has been shown.
        /// </summary>
        public int TimesShown { get; private set; }

        /// <summary>
        /// Shows the phone's leaderboard.
        /// </summary>
        public void ShowLeaderboard()
        {
            TimesShown++;
            Debug.Log("NativeScoreProvider - leaderboard shown with scores [" + string.Join(", ", m_postedScores) + "]");
        }

        /// <summary>
        /// Posts a_score to the phone's leaderboard.
        /// </summary>
        public override void LogScore(int a_score)
        {
            m_postedScores.Add(a_score);
        }
    }
}
