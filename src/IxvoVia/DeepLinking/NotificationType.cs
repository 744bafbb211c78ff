namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// Where notification data came from: a notification scheduled on the device, or one sent from
    /// a server.
    /// </summary>
    public enum NotificationType
    {
        LOCAL,
        REMOTE
    }
}
