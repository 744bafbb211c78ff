// Stand-in for the studio's leaderboard client of the Argo server: the kinds of leaderboard.

namespace PriraRen.Skeleton.Scores
{
    /// <summary>
    /// The kinds of leaderboard.
    /// </summary>
    public enum ScoreTypeEnum
    {
        WEEKLY,
        FRIENDS,
    }
}
