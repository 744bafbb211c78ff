using System;

namespace IxvoVia.DeepLinking
{
    /// <summary>
    /// Keeps notifications inside the hours at which a player may be disturbed.
    /// </summary>
    public static class NotificationUtility
    {
        // Acceptable hours: from 09:00 up to (not including) 21:00, local time of the given date.
        private const int c_firstAcceptableHour = 9;
        private const int c_endAcceptableHour = 21;

        /// <summary>
        /// A time from 09:00 up to 21:00 is returned unchanged. A time before 09:00 moves to 09:00
        /// the same day; a time at or after 21:00 moves to 09:00 the next day.
        /// </summary>
        public static DateTime ChangeFireTimeIfNotInAcceptableHours(DateTime a_fireDateTime)
        {
            if (a_fireDateTime.Hour < c_firstAcceptableHour)
            {
                return a_fireDateTime.Date.AddHours(c_firstAcceptableHour);
            }

            if (a_fireDateTime.Hour >= c_endAcceptableHour)
            {
                return a_fireDateTime.Date.AddDays(1).AddHours(c_firstAcceptableHour);
            }

            return a_fireDateTime;
        }
    }
}
