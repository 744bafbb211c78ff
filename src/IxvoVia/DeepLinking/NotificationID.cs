namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// The reminder notifications. Each value is the number of days from now at which the reminder
    /// is due, and is also its notification id. No value is 1: id 1 is the order board's "no work
    /// orders left" notification.
    /// </summary>
    public enum NotificationID
    {
        THREE_DAYS = 3,
        SEVEN_DAYS = 7,
        FOURTEEN_DAYS = 14
    }
}
