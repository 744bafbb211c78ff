namespace AssetBundleManagement
{
    /// <summary>
    /// Where a bundle was loaded from: downloaded from the remote host, or shipped with the app.
    /// </summary>
    public enum AssetLoadType
    {
        REMOTE,
        LOCAL
    }
}
