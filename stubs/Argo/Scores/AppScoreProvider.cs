// Stand-in for the studio's leaderboard client of the Argo server (the game's own leaderboards).
// The server's leaderboards are the file argo_leaderboards.json in Application.persistentDataPath:
// a JSON object from leaderboard kind ("WEEKLY", "FRIENDS") to its entries
// ([{"name": "...", "score": 0}]). The kinds present are the leaderboard configs. The server answers
// at once unless a test holds its answers (HoldAnswers) to play a slow one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PriraRen.Skeleton.Argo;

namespace PriraRen.Skeleton.Scores.Providers
{
    /// <summary>
    /// Loads the game's leaderboards from the server and posts the player's scores to it.
    /// </summary>
    public class AppScoreProvider : AbstractScoreProvider
    {
        /// <summary>
        /// The name this device's player has on the server.
        /// </summary>
        public const string c_localPlayerName = "local_player";

        private readonly Dictionary<ScoreTypeEnum, LeaderboardData> m_leaderboards = new Dictionary<ScoreTypeEnum, LeaderboardData>();
        private bool m_answersHeld;
        private bool m_scoresAsked;

        /// <summary>
        /// Raised when a load has ended (CurrentStatus is COMPLETE or a failure).
        /// </summary>
        public event Action LeaderboardStatus;

        /// <summary>
        /// The state of the last load.
        /// </summary>
        public LeaderboardStatusEnum CurrentStatus { get; private set; }

        /// <summary>
        /// Test hook that plays a slow server: while held, a scores load stays LOADING (no status
        /// event); releasing the hold lets the server answer a load asked meanwhile.
        /// </summary>
        public void HoldAnswers(bool a_hold)
        {
            m_answersHeld = a_hold;
            if (!a_hold && m_scoresAsked)
            {
                m_scoresAsked = false;
                LoadLeaderboardScores();
            }
        }

        /// <summary>
        /// Loads the leaderboards the server has, then their scores. CONFIG_FAILED when the server
        /// cannot be read.
        /// </summary>
        public void LoadLeaderboardConfigs()
        {
            m_leaderboards.Clear();
            CurrentStatus = LeaderboardStatusEnum.LOADING;

            Dictionary<string, List<LeaderboardData.LeaderboardEntry>> server = ReadServer();
            if (server == null)
            {
                EndLoad(LeaderboardStatusEnum.CONFIG_FAILED);
                return;
            }

            foreach (string kind in server.Keys)
            {
                ScoreTypeEnum scoreType;
                if (Enum.TryParse(kind, out scoreType))
                {
                    m_leaderboards[scoreType] = new LeaderboardData(scoreType);
                }
            }

            LoadLeaderboardScores();
        }

        /// <summary>
        /// Loads the scores of the loaded leaderboards. SCORE_FAILED when the server cannot be read.
        /// </summary>
        public void LoadLeaderboardScores()
        {
            CurrentStatus = LeaderboardStatusEnum.LOADING;
            if (m_answersHeld)
            {
                m_scoresAsked = true;
                return;
            }

            Dictionary<string, List<LeaderboardData.LeaderboardEntry>> server = ReadServer();
            if (server == null)
            {
                EndLoad(LeaderboardStatusEnum.SCORE_FAILED);
                return;
            }

            foreach (LeaderboardData leaderboard in m_leaderboards.Values)
            {
                List<LeaderboardData.LeaderboardEntry> entries;
                leaderboard.Entries.Clear();
                if (server.TryGetValue(leaderboard.ScoreType.ToString(), out entries) && entries != null)
                {
                    leaderboard.Entries.AddRange(entries.OrderByDescending(a_entry => a_entry.score));
                }

                leaderboard.CurrentStatus = LeaderboardStatusEnum.COMPLETE;
            }

            EndLoad(LeaderboardStatusEnum.COMPLETE);
        }

        /// <summary>
        /// The loaded leaderboard of kind a_scoreType, or null when the server has none.
        /// </summary>
        public LeaderboardData GetLeaderboardData(ScoreTypeEnum a_scoreType)
        {
            LeaderboardData leaderboard;
            return m_leaderboards.TryGetValue(a_scoreType, out leaderboard) ? leaderboard : null;
        }

        /// <summary>
        /// Posts a_score to every leaderboard on the server (each keeps the player's best), then
        /// reloads the scores. Nothing is posted when the server cannot be read.
        /// </summary>
        public override void LogScore(int a_score)
        {
            Dictionary<string, List<LeaderboardData.LeaderboardEntry>> server = ReadServer();
            if (server == null)
            {
                UnityEngine.Debug.LogWarning("AppScoreProvider - leaderboard server unreachable, score not posted");
                return;
            }

            foreach (string kind in server.Keys.ToList())
            {
                List<LeaderboardData.LeaderboardEntry> entries = server[kind] ?? new List<LeaderboardData.LeaderboardEntry>();
                LeaderboardData.LeaderboardEntry own = entries.FirstOrDefault(a_entry => a_entry.name == c_localPlayerName);
                if (own == null)
                {
                    entries.Add(new LeaderboardData.LeaderboardEntry { name = c_localPlayerName, score = a_score });
                }
                else if (a_score > own.score)
                {
                    own.score = a_score;
                }

                server[kind] = entries;
            }

            File.WriteAllText(ArgoManager.LeaderboardsPath, JsonConvert.SerializeObject(server, Formatting.Indented));
            LoadLeaderboardScores();
        }

        private void EndLoad(LeaderboardStatusEnum a_status)
        {
            CurrentStatus = a_status;
            LeaderboardStatus?.Invoke();
        }

        /// <summary>
        /// The server's leaderboards, or null when the file is missing or unreadable.
        /// </summary>
        private static Dictionary<string, List<LeaderboardData.LeaderboardEntry>> ReadServer()
        {
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, List<LeaderboardData.LeaderboardEntry>>>(File.ReadAllText(ArgoManager.LeaderboardsPath));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                return null;
            }
        }
    }
}
