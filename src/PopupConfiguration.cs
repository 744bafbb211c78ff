using System;
using IxvoVia.PopupManager;
using UnityEngine;

/// <summary>
/// Builds the game's standard popups and opens them through the PopUpManager.
/// </summary>
public class PopupConfiguration : MonoBehaviour
{
    /// <summary>
    /// Opens a large two-button alert (high priority): the first button shows a_firstButtonText
    /// and calls a_onFirst, the second shows a_secondButtonText and calls a_onSecond; either press
    /// closes the alert.
    /// </summary>
    public void AlertPopup(string a_title, string a_body, string a_firstButtonText, string a_secondButtonText, Action a_onFirst, Action a_onSecond)
    {
        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        config.m_priority = PopUpPriority.HIGH;
        config.SetTitleText(a_title);
        config.SetBodyText(a_body);
        config.m_firstButton = new PopUpButtonConfig(a_firstButtonText, a_onFirst, PopUpButtonColor.GREEN);
        config.m_secondButton = new PopUpButtonConfig(a_secondButtonText, a_onSecond, PopUpButtonColor.GREEN);

        PopUpManager.Instance.OpenPopUp(config);
    }
}
