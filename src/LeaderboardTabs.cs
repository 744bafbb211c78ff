/// <summary>
/// The tabs of the leaderboard screen: the native global leaderboard, this week's scores and
/// friends' scores.
/// </summary>
public enum LeaderboardTabs
{
    GLOBAL,
    WEEKLY,
    FRIENDS
}
