// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: the per-component
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Something attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        /// <summary>
        /// The GameObject this component is attached to.
        /// </summary>
        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        /// <summary>
        /// The Transform of the GameObject.
        /// </summary>
        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        /// <summary>
        /// The first component of type T on the same GameObject, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Components of type T on the GameObject and its descendants that are active in the hierarchy.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        internal override Object GetNameHolder()
        {
            return (object)m_gameObject == null ? this : m_gameObject;
        }

        /// <summary>
        /// Called when the GameObject becomes active in the hierarchy (or the component is added to an active one).
        /// </summary>
        internal virtual void OnHierarchyActivated()
        {
        }

        /// <summary>
        /// Called when the GameObject stops being active in the hierarchy or the component is destroyed.
        /// </summary>
        internal virtual void OnHierarchyDeactivated()
        {
        }

        internal virtual void MarkDestroyed()
        {
            m_isDestroyed = true;
        }

        internal override void DestroyNow()
        {
            if (m_gameObject.activeInHierarchy)
            {
                OnHierarchyDeactivated();
            }
            MarkDestroyed();
            m_gameObject.m_components.Remove(this);
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool m_enabled = true;

        /// <summary>
        /// Enabled behaviours are updated; changing it sends OnEnable/OnDisable on an active object.
        /// </summary>
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                OnEnabledChanged();
            }
        }

        internal bool isActiveAndEnabled
        {
            get { return m_enabled && !m_isDestroyed && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal virtual void OnEnabledChanged()
        {
        }
    }

    /// <summary>
    /// Base of game scripts. Unity messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable) are
    /// found by name, whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awakeCalled;
        internal bool m_startCalled;
        internal bool m_enableNotified;

        /// <summary>
        /// Starts a coroutine: it runs to its first yield at once and resumes on later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator a_routine)
        {
            if (m_isDestroyed || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, a_routine);
        }

        /// <summary>
        /// Calls the named method (any access, no parameters) after a_time seconds of game time.
        /// </summary>
        public void Invoke(string a_methodName, float a_time)
        {
            EngineLoop.AddInvoke(this, a_methodName, a_time);
        }

        /// <summary>
        /// Cancels every pending Invoke of this behaviour.
        /// </summary>
        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this);
        }

        internal override void OnHierarchyActivated()
        {
            if (!m_awakeCalled)
            {
                m_awakeCalled = true;
                EngineLoop.SendMessage(this, "Awake");
            }
            if (enabled && !m_enableNotified && !m_isDestroyed && m_gameObject.activeInHierarchy)
            {
                m_enableNotified = true;
                EngineLoop.SendMessage(this, "OnEnable");
            }
        }

        internal override void OnHierarchyDeactivated()
        {
            if (m_enableNotified)
            {
                m_enableNotified = false;
                EngineLoop.SendMessage(this, "OnDisable");
            }
            EngineLoop.StopCoroutines(this);
        }

        internal override void OnEnabledChanged()
        {
            if (m_isDestroyed || !m_awakeCalled || !m_gameObject.activeInHierarchy)
            {
                return;
            }
            if (enabled && !m_enableNotified)
            {
                m_enableNotified = true;
                EngineLoop.SendMessage(this, "OnEnable");
            }
            else if (!enabled && m_enableNotified)
            {
                m_enableNotified = false;
                EngineLoop.SendMessage(this, "OnDisable");
            }
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            EngineLoop.s_behaviours.Remove(this);
            EngineLoop.StopCoroutines(this);
            EngineLoop.CancelInvokes(this);
        }
    }
}
