// Stand-in for the remote config SDK: how the last fetch of the config ended.

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// How the last fetch ended. Pending until the first fetch.
    /// </summary>
    public enum LastFetchStatus
    {
        Pending,
        Success,
        Failure,
    }
}
