// Stand-in for the studio's local-notification plug-in, which schedules notifications with the
// phone's OS. It is a scene component: the one in the scene sets Instance in its Awake. What is
// scheduled is kept (ScheduledNotifications) so a test can read it.
using System.Collections.Generic;
using UnityEngine;

namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// Schedules local notifications.
    /// </summary>
    public class NotificationManager : MonoBehaviour
    {
        private readonly List<DalmeTorNotification> m_scheduledNotifications = new List<DalmeTorNotification>();

        /// <summary>
        /// The notification manager of the scene.
        /// </summary>
        public static NotificationManager Instance { get; private set; }

        /// <summary>
        /// The notifications waiting to fire, in the order they were scheduled.
        /// </summary>
        public IReadOnlyList<DalmeTorNotification> ScheduledNotifications
        {
            get { return m_scheduledNotifications; }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Schedules a_notification, replacing any scheduled one with the same id.
        /// </summary>
        public void ScheduleNotification(DalmeTorNotification a_notification)
        {
            m_scheduledNotifications.RemoveAll(a_scheduled => a_scheduled.m_notificationID == a_notification.m_notificationID);
            m_scheduledNotifications.Add(a_notification);
            Debug.Log("NotificationManager - scheduled " + a_notification.m_notificationID + " \"" + a_notification.m_title + "\" for " + a_notification.m_fireDateTime);
        }
    }
}
