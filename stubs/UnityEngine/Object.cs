// Stand-in for Unity's UnityEngine.Object and UnityEngine.ScriptableObject: names, the fake-null
// equality of destroyed objects, Instantiate (hierarchy clone with serialized fields and remapped
// references), deferred Destroy and FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null through == and !=.
    /// </summary>
    public class Object
    {
        internal string m_name = string.Empty;
        internal bool m_isDestroyed;
        internal bool m_isDestroyQueued;

        /// <summary>
        /// The object's name (a component shares its GameObject's name).
        /// </summary>
        public string name
        {
            get { return GetNameHolder().m_name; }
            set { GetNameHolder().m_name = value; }
        }

        internal virtual Object GetNameHolder()
        {
            return this;
        }

        /// <summary>
        /// Unity's equality: true when both are the same object, or both are null or destroyed.
        /// </summary>
        public static bool operator ==(Object a_left, Object a_right)
        {
            bool leftNull = IsNullOrDestroyed(a_left);
            bool rightNull = IsNullOrDestroyed(a_right);
            if (leftNull || rightNull)
            {
                return leftNull && rightNull;
            }
            return ReferenceEquals(a_left, a_right);
        }

        /// <summary>
        /// Negation of ==.
        /// </summary>
        public static bool operator !=(Object a_left, Object a_right)
        {
            return !(a_left == a_right);
        }

        /// <summary>
        /// Same rule as ==.
        /// </summary>
        public override bool Equals(object a_other)
        {
            if (a_other != null && !(a_other is Object))
            {
                return false;
            }
            return this == (Object)a_other;
        }

        /// <summary>
        /// Identity hash.
        /// </summary>
        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// "name (Type)".
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNullOrDestroyed(Object a_object)
        {
            return ReferenceEquals(a_object, null) || a_object.m_isDestroyed;
        }

        #region Instantiate

        /// <summary>
        /// Clones an object; a GameObject (or a component's GameObject) is cloned with its whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T a_original) where T : Object
        {
            return CloneObject(a_original, null, false, Vector3.zero);
        }

        /// <summary>
        /// Clones under a parent, keeping the original's local position.
        /// </summary>
        public static T Instantiate<T>(T a_original, Transform a_parent) where T : Object
        {
            return CloneObject(a_original, a_parent, false, Vector3.zero);
        }

        /// <summary>
        /// Clones at a world position (rotation is not modelled).
        /// </summary>
        public static T Instantiate<T>(T a_original, Vector3 a_position, Quaternion a_rotation) where T : Object
        {
            return CloneObject(a_original, null, true, a_position);
        }

        private static T CloneObject<T>(T a_original, Transform a_parent, bool a_usePosition, Vector3 a_position) where T : Object
        {
            if (IsNullOrDestroyed(a_original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject sourceGameObject = a_original as GameObject;
            if (a_original is Component component)
            {
                sourceGameObject = component.gameObject;
            }

            if (sourceGameObject == null)
            {
                // An asset (ScriptableObject, Material, ...): a new instance with the same serialized fields.
                Object copy = (Object)SerializedFields.CreateInstance(a_original.GetType());
                var assetMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { { a_original, copy } };
                SerializedFields.CopyFields(a_original, copy, assetMap);
                copy.m_name = a_original.name + "(Clone)";
                return (T)copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject rootClone = CloneHierarchy(sourceGameObject, null, map);
            rootClone.m_name = sourceGameObject.name + "(Clone)";

            foreach (var pair in map)
            {
                if (pair.Key is Component sourceComponent)
                {
                    SerializedFields.CopyFields(sourceComponent, pair.Value, map);
                }
            }

            if (a_parent != null)
            {
                rootClone.transform.AttachTo(a_parent);
            }
            else if (a_usePosition)
            {
                rootClone.transform.localPosition = a_position;
            }
            else
            {
                rootClone.transform.localPosition = sourceGameObject.transform.position;
            }

            // The root was built inactive so no message ran before the fields were in place.
            rootClone.SetActive(sourceGameObject.activeSelf);

            if (a_original is Component)
            {
                return (T)map[a_original];
            }
            return (T)(Object)rootClone;
        }

        private static GameObject CloneHierarchy(GameObject a_source, Transform a_parentClone, Dictionary<object, object> a_map)
        {
            var clone = new GameObject(a_source.name, a_source.transform is RectTransform);
            clone.m_activeSelf = a_parentClone == null ? false : a_source.activeSelf;
            clone.layer = a_source.layer;
            a_map[a_source] = clone;
            a_map[a_source.transform] = clone.transform;

            // Attached before its components are added, under the inactive root clone, so no message runs yet.
            if (a_parentClone != null)
            {
                clone.transform.AttachTo(a_parentClone);
            }

            foreach (Component component in a_source.m_components)
            {
                if (component is Transform)
                {
                    continue;
                }
                a_map[component] = clone.AddComponentOfType(component.GetType());
            }

            foreach (Transform child in a_source.transform.m_children)
            {
                CloneHierarchy(child.gameObject, clone.transform, a_map);
            }
            return clone;
        }

        #endregion Instantiate

        /// <summary>
        /// Destroys a GameObject (with its children), a component or an asset at the end of the frame.
        /// </summary>
        public static void Destroy(Object a_object)
        {
            if (IsNullOrDestroyed(a_object) || a_object.m_isDestroyQueued || a_object is Transform)
            {
                return;
            }
            a_object.m_isDestroyQueued = true;
            EngineLoop.QueueDestroy(a_object);
        }

        /// <summary>
        /// The first component of type T on an active GameObject, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in EngineLoop.s_gameObjects.ToArray())
            {
                if (gameObject.m_isDestroyed || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in gameObject.m_components)
                {
                    if (component is T found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        internal virtual void DestroyNow()
        {
            m_isDestroyed = true;
        }
    }

    /// <summary>
    /// A data asset object.
    /// </summary>
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Creates an instance; its Awake and OnEnable run as in Unity (after a_json's fields, for a
        /// loaded asset).
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal static ScriptableObject CreateInstance(Type a_type, string a_json = null)
        {
            var instance = (ScriptableObject)SerializedFields.CreateInstance(a_type);
            JsonUtility.FromJsonOverwrite(a_json, instance);
            EngineLoop.SendMessage(instance, "Awake");
            EngineLoop.SendMessage(instance, "OnEnable");
            return instance;
        }
    }
}
