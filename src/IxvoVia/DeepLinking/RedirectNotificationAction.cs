namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// Handles "REDIRECT_" notifications: the text after the prefix names the message that opens
    /// the screen, e.g. "REDIRECT_SHOW_SHOP_PANEL" sends SHOW_SHOP_PANEL through the MessageService.
    /// </summary>
    public class RedirectNotificationAction : AbstractNotificationAction
    {
        private const string c_actionName = "REDIRECT_";

        public override string ActionName()
        {
            return c_actionName;
        }

        public override void HandleEventAction(string a_value, params object[] a_data)
        {
            ServiceLocator.GetService<MessageService>().Send(a_value);
        }
    }
}
