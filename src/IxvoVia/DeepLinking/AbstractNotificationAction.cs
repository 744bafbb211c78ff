/*
 * Base component for a notification action: a name used to look it up, and a handler receiving a
 * value plus extra data.
 */
using UnityEngine;

namespace IxvoVia.DeepLinking
{
    public abstract class AbstractNotificationAction : MonoBehaviour 
    {
        public abstract string ActionName();

        public abstract void HandleEventAction(string a_value, params object[] a_data);

    }
}
