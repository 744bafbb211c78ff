using I2.Loc;
using IxvoVia.PopupManager;
using UnityEngine;

namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// Handles a notification key that no action matches: tells the player the code is not valid
    /// in a popup with one button that closes it.
    /// </summary>
    public class InvalidCodeNotificationAction : AbstractNotificationAction
    {
        private const string c_actionName = "INVALID_CODE";

        [SerializeField] private LocalizedString m_titleText;
        [SerializeField] private LocalizedString m_bodyText;
        [SerializeField] private LocalizedString m_buttonText;

        public override string ActionName()
        {
            return c_actionName;
        }

        public override void HandleEventAction(string a_value, params object[] a_data)
        {
            PopUpConfig config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
            config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
            config.SetTitleText(m_titleText);
            config.SetBodyText(m_bodyText);
            config.m_priority = PopUpPriority.MEDIUM;
            config.m_secondButton = new PopUpButtonConfig(m_buttonText, null, PopUpButtonColor.GREEN);

            PopUpManager.Instance.OpenPopUp(config);
        }
    }
}
