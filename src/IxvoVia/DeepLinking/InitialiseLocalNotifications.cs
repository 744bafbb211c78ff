/*
 * Schedules one reminder notification per NotificationID value during boot, using the value's
 * integer as both the notification id and the number of days from now. Bodies come from the
 * configured strings in randomised order, and boot is flagged finished once every value is
 * scheduled.
 */
using System;
using I2.Loc;
using UnityEngine;
using PriraRen.Skeleton;

namespace IxvoVia.DeepLinking
{
    public class InitialiseLocalNotifications : AbstractBootInstance
    {
        [SerializeField]
        private NotificationManager m_notificationManager;
        
        [SerializeField]
        private LocalizedString m_reminderNotificationTitle;
        
        [SerializeField]
        private LocalizedString[] m_reminderNotificationBody;

        public override void Init()
        {
            LocalizedString[] bodyStrings = Randomiser.RandomiseCollection(m_reminderNotificationBody);
            int stringIndex = 0;
            // stringIndex advances once per enum value, so m_reminderNotificationBody needs at
            // least as many entries as NotificationID has values, or the indexer throws.
            foreach (NotificationID id in Enum.GetValues(typeof(NotificationID)))
            {
                // For example, a value of 3 fires three days from now, after
                // ChangeFireTimeIfNotInAcceptableHours has had a chance to move it.
                DalmeTorNotification notificationData = new DalmeTorNotification
                {
                    m_title = m_reminderNotificationTitle,
                    m_body = bodyStrings[stringIndex++],
                    m_callbackAction = string.Empty,
                    m_fireDateTime = NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(DateTime.Now.AddDays((int)id)),
                    m_notificationID = (int)id,
                };

                m_notificationManager.ScheduleNotification(notificationData);
            }

            IsBootFinished = true;
        }
    }
}
