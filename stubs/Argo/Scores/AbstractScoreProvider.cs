// Stand-in for the studio's leaderboard client: the base of the places scores are posted to.

namespace PriraRen.Skeleton.Scores.Providers
{
    /// <summary>
    /// A place the player's scores are posted to.
    /// </summary>
    public abstract class AbstractScoreProvider
    {
        /// <summary>
        /// Posts a_score.
        /// </summary>
        public abstract void LogScore(int a_score);
    }
}
