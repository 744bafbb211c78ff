// Stand-in for Unity's UnityEngine.Events: UnityAction, UnityEventBase and UnityEvent (runtime
// listeners only; like Unity's runtime listeners they are not copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// A parameterless callback.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// Base of the events.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<UnityAction> m_listeners = new List<UnityAction>();

        /// <summary>
        /// Removes every listener added with AddListener.
        /// </summary>
        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }
    }

    /// <summary>
    /// An event with no arguments.
    /// </summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction a_call)
        {
            m_listeners.Add(a_call);
        }

        /// <summary>
        /// Calls every listener in the order they were added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in m_listeners.ToArray())
            {
                listener();
            }
        }
    }
}
