/*
 * Invokes the m_event UnityEvent whenever something calls InvokeRelayEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventRelay : MonoBehaviour
{
    public UnityEvent m_event = null;

    public void InvokeRelayEvent()
    {
        m_event.Invoke();
    }
}
