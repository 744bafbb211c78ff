using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxvoVia.PopupManager
{
    /// <summary>
    /// Shows one popup at a time. A popup opened while another is showing waits; waiting popups are
    /// shown highest priority first, and in the order they were opened within one priority.
    /// Pressing a button of the popup showing runs that button's callback, closes the popup and
    /// raises PopUpClosed.
    /// </summary>
    public class PopUpManager : MonoBehaviour
    {
        private static PopUpManager s_instance;

        private PopUpConfig m_currentPopUp;
        private List<PopUpConfig> m_waitingPopUps = new List<PopUpConfig>();

        /// <summary>
        /// Raised with the popup's config each time a popup closes.
        /// </summary>
        public event Action<PopUpConfig> PopUpClosed;

        /// <summary>
        /// The scene's manager, or one created on its own GameObject on first use when the scene
        /// has none.
        /// </summary>
        public static PopUpManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameObject("PopUpManager").AddComponent<PopUpManager>();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// The popup showing, or null when none is.
        /// </summary>
        public PopUpConfig CurrentPopUp
        {
            get { return m_currentPopUp; }
        }

        private void Awake()
        {
            s_instance = this;
        }

        /// <summary>
        /// Shows a_config now when no popup is showing, otherwise puts it in the waiting list after
        /// every waiting popup of the same or a higher priority.
        /// </summary>
        public void OpenPopUp(PopUpConfig a_config)
        {
            if (m_currentPopUp == null)
            {
                m_currentPopUp = a_config;
                return;
            }

            int index = m_waitingPopUps.FindIndex((waiting) => { return waiting.m_priority < a_config.m_priority; });
            if (index < 0)
            {
                m_waitingPopUps.Add(a_config);
            }
            else
            {
                m_waitingPopUps.Insert(index, a_config);
            }
        }

        /// <summary>
        /// What the first button of the popup showing calls when pressed.
        /// </summary>
        public void PressFirstButton()
        {
            PressButton(m_currentPopUp.m_firstButton);
        }

        /// <summary>
        /// What the second button of the popup showing calls when pressed.
        /// </summary>
        public void PressSecondButton()
        {
            PressButton(m_currentPopUp.m_secondButton);
        }

        /// <summary>
        /// Runs the button's callback, then closes the popup (a decision button closes its popup),
        /// shows the next waiting one and raises PopUpClosed.
        /// </summary>
        private void PressButton(PopUpButtonConfig a_button)
        {
            PopUpConfig pressedPopUp = m_currentPopUp;

            if (a_button.m_onPressed != null)
            {
                a_button.m_onPressed();
            }

            ClosePopUp(pressedPopUp);
        }

        private void ClosePopUp(PopUpConfig a_config)
        {
            m_currentPopUp = null;
            if (m_waitingPopUps.Count > 0)
            {
                m_currentPopUp = m_waitingPopUps[0];
                m_waitingPopUps.RemoveAt(0);
            }

            if (PopUpClosed != null)
            {
                PopUpClosed(a_config);
            }
        }
    }
}
