// Stand-in for the studio's analytics wrapper: the names of the analytics service's predefined
// events.

namespace PriraRen.Skeleton.Analytics
{
    /// <summary>
    /// Names of predefined analytics events.
    /// </summary>
    public static class PredefinedEvent
    {
        /// <summary>
        /// The player reached a new level.
        /// </summary>
        public const string EventLevelUp = "level_up";
    }
}
