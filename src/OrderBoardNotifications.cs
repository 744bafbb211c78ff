/*
 * Builds a notification from caller-supplied text, callback and id, adjusts its fire time, and
 * schedules it.
 */
using System;
using IxvoVia.DeepLinking;

public class OrderBoardNotifications
{
	public OrderBoardNotifications()
	{
	}
	public void StartLocalNotification(string a_title, string a_body, DateTime a_fireDateTime, string a_callbackString, int a_notificationID)
    {
        DateTime fireDateTime = NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(a_fireDateTime);
        DalmeTorNotification notificationData = new DalmeTorNotification
        {
            m_title = a_title,
            m_body = a_body,
            m_fireDateTime = fireDateTime,
            m_callbackAction = a_callbackString,
            m_notificationID = a_notificationID,
        };

        // This uses the shared NotificationManager instance rather than a serialised reference.
        NotificationManager.Instance.ScheduleNotification(notificationData);
    }
}
