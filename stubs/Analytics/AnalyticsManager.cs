// Stand-in for the studio's analytics wrapper. There is no analytics service here: user
// properties and events are recorded (readable by a test) and written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Managers
{
    /// <summary>
    /// Sends user properties and events to the analytics service.
    /// </summary>
    public class AnalyticsManager
    {
        private static AnalyticsManager s_instance;

        private readonly Dictionary<string, string> m_userProperties = new Dictionary<string, string>();
        private readonly List<KeyValuePair<string, Dictionary<string, object>>> m_loggedEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

        /// <summary>
        /// The one analytics manager, made on first use.
        /// </summary>
        public static AnalyticsManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AnalyticsManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// The last value sent for each user property.
        /// </summary>
        public IReadOnlyDictionary<string, string> UserProperties
        {
            get { return m_userProperties; }
        }

        /// <summary>
        /// Every event sent, oldest first: its name and parameters.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, Dictionary<string, object>>> LoggedEvents
        {
            get { return m_loggedEvents; }
        }

        /// <summary>
        /// Sets the user property a_name to a_value.
        /// </summary>
        public void SetUserProperty(string a_name, string a_value)
        {
            m_userProperties[a_name] = a_value;
            Debug.Log("Analytics - user property " + a_name + " = " + a_value);
        }

        /// <summary>
        /// Sends the event a_eventName with a_parameters.
        /// </summary>
        public void LogEvent(string a_eventName, Dictionary<string, object> a_parameters)
        {
            m_loggedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(a_eventName, a_parameters));

            string parameters = a_parameters == null
                ? string.Empty
                : string.Join(", ", a_parameters.Select(a_parameter => a_parameter.Key + "=" + a_parameter.Value));
            Debug.Log("Analytics - event " + a_eventName + " {" + parameters + "}");
        }
    }
}
