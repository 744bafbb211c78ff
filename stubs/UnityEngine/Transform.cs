// Stand-in for Unity's UnityEngine.Transform and RectTransform: the parent/child hierarchy and
// positions (world position = parent's position + local position; rotation and scale are not modelled).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and place in the hierarchy of a GameObject. Enumerating it gives its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        [SerializeField] private Vector3 m_localPosition;

        internal Transform()
        {
        }

        /// <summary>
        /// Position relative to the parent.
        /// </summary>
        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        /// <summary>
        /// World position.
        /// </summary>
        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        /// <summary>
        /// The parent; setting it is SetParent (the world position stays).
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        public int childCount
        {
            get { return m_children.Count; }
        }

        /// <summary>
        /// The child at an index.
        /// </summary>
        public Transform GetChild(int a_index)
        {
            return m_children[a_index];
        }

        /// <summary>
        /// Moves this transform under a new parent (null: to the root), keeping its world position.
        /// </summary>
        public void SetParent(Transform a_parent)
        {
            Vector3 worldPosition = position;
            AttachTo(a_parent);
            position = worldPosition;
        }

        /// <summary>
        /// Moves this transform to an index among its siblings.
        /// </summary>
        public void SetSiblingIndex(int a_index)
        {
            if (m_parent == null)
            {
                return;
            }
            List<Transform> siblings = m_parent.m_children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(a_index, 0, siblings.Count), this);
        }

        /// <summary>
        /// Enumerates the children.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        internal void AttachTo(Transform a_parent)
        {
            if (ReferenceEquals(a_parent, m_parent))
            {
                return;
            }
            GameObject.ChangeHierarchy(this, () =>
            {
                DetachFromParent();
                m_parent = a_parent;
                if (a_parent != null)
                {
                    a_parent.m_children.Add(this);
                }
            });
        }

        internal void DetachFromParent()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }
    }

    /// <summary>
    /// A Transform for UI. The anchored position is the local position's x and y.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_sizeDelta;

        internal RectTransform()
        {
        }

        /// <summary>
        /// Position relative to the anchors (the parent's pivot here).
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Size of the rectangle.
        /// </summary>
        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }
    }
}
