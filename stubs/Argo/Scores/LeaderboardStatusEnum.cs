// Stand-in for the studio's leaderboard client of the Argo server: the state of a leaderboard load.

namespace PriraRen.Skeleton.Scores
{
    /// <summary>
    /// The state of loading the leaderboards. UNINITIALISED until the first load.
    /// </summary>
    public enum LeaderboardStatusEnum
    {
        UNINITIALISED,
        LOADING,
        COMPLETE,
        CONFIG_FAILED,
        SCORE_FAILED,
        UNAVAILABLE,
    }
}
