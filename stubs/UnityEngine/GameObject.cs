// Stand-in for Unity's UnityEngine.GameObject: components, active state (activeSelf and
// activeInHierarchy) and the Awake/OnEnable/OnDisable messages its activation sends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene: a Transform plus components. Created active.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        private readonly Transform m_transform;

        /// <summary>
        /// Creates an active GameObject named "New Game Object".
        /// </summary>
        public GameObject() : this("New Game Object", false)
        {
        }

        /// <summary>
        /// Creates an active GameObject with a name.
        /// </summary>
        public GameObject(string a_name) : this(a_name, false)
        {
        }

        /// <summary>
        /// Creates an active GameObject with the given components; with typeof(RectTransform) among them its
        /// Transform is a RectTransform.
        /// </summary>
        public GameObject(string a_name, params Type[] a_components) : this(a_name, Array.IndexOf(a_components, typeof(RectTransform)) >= 0)
        {
            foreach (Type componentType in a_components)
            {
                if (!typeof(Transform).IsAssignableFrom(componentType))
                {
                    AddComponentOfType(componentType);
                }
            }
        }

        internal GameObject(string a_name, bool a_isRectTransform)
        {
            m_name = a_name;
            m_transform = a_isRectTransform ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            EngineLoop.s_gameObjects.Add(this);
        }

        /// <summary>
        /// This GameObject's Transform.
        /// </summary>
        public Transform transform
        {
            get { return m_transform; }
        }

        /// <summary>
        /// Itself (as in Unity).
        /// </summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// The render layer.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// The object's own active flag.
        /// </summary>
        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        /// <summary>
        /// True when it and every parent are active.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_isDestroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform parent = m_transform.m_parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Activates or deactivates the object; components get Awake/OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool a_value)
        {
            if (m_activeSelf == a_value || m_isDestroyed)
            {
                return;
            }
            ChangeHierarchy(m_transform, () => m_activeSelf = a_value);
        }

        /// <summary>
        /// Adds a component; on an active object its Awake and OnEnable run at once.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponentOfType(typeof(T));
        }

        internal Component AddComponentOfType(Type a_type)
        {
            var component = (Component)SerializedFields.CreateInstance(a_type);
            component.m_gameObject = this;
            m_components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.s_behaviours.Add(behaviour);
            }
            if (activeInHierarchy)
            {
                component.OnHierarchyActivated();
            }
            return component;
        }

        /// <summary>
        /// The first component of type T, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Components of type T on this object and its descendants that are active in the hierarchy.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            CollectComponents(m_transform, found);
            return found.ToArray();
        }

        private static void CollectComponents<T>(Transform a_transform, List<T> a_found)
        {
            if (!a_transform.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in a_transform.gameObject.m_components)
            {
                if (component is T match)
                {
                    a_found.Add(match);
                }
            }
            foreach (Transform child in a_transform.m_children)
            {
                CollectComponents(child, a_found);
            }
        }

        /// <summary>
        /// Applies a change that may alter activeInHierarchy under a_root, then sends the activation
        /// messages to every component whose object changed state.
        /// </summary>
        internal static void ChangeHierarchy(Transform a_root, Action a_change)
        {
            var subtree = new List<GameObject>();
            CollectSubtree(a_root, subtree);
            var wasActive = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++)
            {
                wasActive[i] = subtree[i].activeInHierarchy;
            }

            a_change();

            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject gameObject = subtree[i];
                bool isActive = gameObject.activeInHierarchy;
                if (isActive == wasActive[i])
                {
                    continue;
                }
                foreach (Component component in gameObject.m_components.ToArray())
                {
                    if (component.m_isDestroyed || component.m_gameObject != gameObject)
                    {
                        continue;
                    }
                    // A message may have changed the state again; only send what still holds.
                    if (isActive && gameObject.activeInHierarchy)
                    {
                        component.OnHierarchyActivated();
                    }
                    else if (!isActive && !gameObject.activeInHierarchy)
                    {
                        component.OnHierarchyDeactivated();
                    }
                }
            }
        }

        internal static void CollectSubtree(Transform a_root, List<GameObject> a_subtree)
        {
            a_subtree.Add(a_root.gameObject);
            foreach (Transform child in a_root.m_children.ToArray())
            {
                CollectSubtree(child, a_subtree);
            }
        }

        internal override void DestroyNow()
        {
            var subtree = new List<GameObject>();
            CollectSubtree(m_transform, subtree);
            foreach (GameObject gameObject in subtree)
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.m_components.ToArray())
                    {
                        component.OnHierarchyDeactivated();
                    }
                }
            }
            m_transform.DetachFromParent();
            foreach (GameObject gameObject in subtree)
            {
                foreach (Component component in gameObject.m_components.ToArray())
                {
                    component.MarkDestroyed();
                }
                gameObject.m_isDestroyed = true;
                EngineLoop.s_gameObjects.Remove(gameObject);
            }
        }
    }
}
