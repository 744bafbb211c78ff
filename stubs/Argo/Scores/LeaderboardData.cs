// Stand-in for the studio's leaderboard client of the Argo server: one leaderboard as loaded from
// the server.
using System;
using System.Collections.Generic;

namespace PriraRen.Skeleton.Scores
{
    /// <summary>
    /// One leaderboard: its kind, load state and entries (highest score first).
    /// </summary>
    public class LeaderboardData
    {
        /// <summary>
        /// One line of a leaderboard.
        /// </summary>
        [Serializable]
        public class LeaderboardEntry
        {
            /// <summary>
            /// The player's name.
            /// </summary>
            public string name;

            /// <summary>
            /// The player's score.
            /// </summary>
            public int score;
        }

        /// <summary>
        /// An empty leaderboard of kind a_scoreType, still loading.
        /// </summary>
        public LeaderboardData(ScoreTypeEnum a_scoreType)
        {
            ScoreType = a_scoreType;
            CurrentStatus = LeaderboardStatusEnum.LOADING;
            Entries = new List<LeaderboardEntry>();
        }

        /// <summary>
        /// The kind of leaderboard.
        /// </summary>
        public ScoreTypeEnum ScoreType { get; }

        /// <summary>
        /// LOADING until its scores have arrived, then COMPLETE.
        /// </summary>
        public LeaderboardStatusEnum CurrentStatus { get; internal set; }

        /// <summary>
        /// The entries, highest score first.
        /// </summary>
        public List<LeaderboardEntry> Entries { get; }
    }
}
