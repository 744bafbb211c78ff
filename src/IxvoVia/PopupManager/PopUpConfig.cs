namespace IxvoVia.PopupManager
{
    /// <summary>
    /// Everything a popup shows: layout, texts, up to two buttons, how it closes and its priority.
    /// A button left null is not shown.
    /// </summary>
    public class PopUpConfig
    {
        public PopupDressingType m_dressingType;
        public PopUpClosingOption m_closingOptions;
        public PopUpPriority m_priority;
        public PopUpButtonConfig m_firstButton;
        public PopUpButtonConfig m_secondButton;

        private string m_titleText = string.Empty;
        private string m_bodyText = string.Empty;

        /// <summary>
        /// The title shown, empty unless set.
        /// </summary>
        public string TitleText
        {
            get { return m_titleText; }
        }

        /// <summary>
        /// The body shown, empty unless set.
        /// </summary>
        public string BodyText
        {
            get { return m_bodyText; }
        }

        public void SetTitleText(string a_text)
        {
            m_titleText = a_text;
        }

        public void SetBodyText(string a_text)
        {
            m_bodyText = a_text;
        }
    }
}
