// Stand-in for the studio's local-notification plug-in: one notification to schedule on the phone.
using System;

namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// A local notification: what it says, when it fires, and what it does when opened.
    /// </summary>
    public class DalmeTorNotification
    {
        /// <summary>
        /// The title shown.
        /// </summary>
        public string m_title;

        /// <summary>
        /// The text shown.
        /// </summary>
        public string m_body;

        /// <summary>
        /// When it fires (local time).
        /// </summary>
        public DateTime m_fireDateTime;

        /// <summary>
        /// The action the game runs when the player opens it.
        /// </summary>
        public string m_callbackAction;

        /// <summary>
        /// Its id; scheduling another with the same id replaces it.
        /// </summary>
        public int m_notificationID;
    }
}
