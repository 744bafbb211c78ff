namespace IxvoVia.PopupManager
{
    /// <summary>
    /// How a popup is closed. TAP_DECISION_BUTTONS: pressing one of its buttons closes it.
    /// </summary>
    public enum PopUpClosingOption
    {
        TAP_DECISION_BUTTONS
    }
}
