namespace IxvoVia.PopupManager
{
    /// <summary>
    /// Order in which waiting popups are shown: a higher value is shown first.
    /// </summary>
    public enum PopUpPriority
    {
        MEDIUM,
        HIGH
    }
}
