namespace IxvoVia.PopupManager
{
    /// <summary>
    /// The colour a popup button is drawn in.
    /// </summary>
    public enum PopUpButtonColor
    {
        GREEN
    }
}
