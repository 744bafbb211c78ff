// Stand-in for a backend SDK's namespace GameSparks.Core. The game imports the namespace
// and uses nothing from it, so it only has to exist.
namespace GameSparks.Core
{
    /// <summary>
    /// Marker that makes the namespace exist.
    /// </summary>
    internal static class GameSparksCoreMarker
    {
    }
}
