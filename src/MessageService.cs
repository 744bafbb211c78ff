using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes named messages between scripts: Send calls every subscriber of the message with the
/// payload.
/// </summary>
public class MessageService : MonoBehaviour
{
    private Dictionary<string, MessageHandler> m_subscribers = new Dictionary<string, MessageHandler>();

    /// <summary>
    /// Adds a_handler to the subscribers of a_message.
    /// </summary>
    public void Subscribe(string a_message, MessageHandler a_handler)
    {
        MessageHandler handlers;
        m_subscribers.TryGetValue(a_message, out handlers);
        m_subscribers[a_message] = handlers + a_handler;
    }

    /// <summary>
    /// Calls every subscriber of a_message, in subscription order, with a_data. A message nobody
    /// subscribed to does nothing.
    /// </summary>
    public void Send(string a_message, params object[] a_data)
    {
        MessageHandler handlers;
        if (m_subscribers.TryGetValue(a_message, out handlers) && handlers != null)
        {
            handlers(a_data);
        }
    }
}
