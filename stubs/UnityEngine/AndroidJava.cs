// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no Android
// device here: every call reaches nothing and returns the type's default value.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object on the device.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_className;

        internal AndroidJavaObject(string a_className)
        {
            m_className = a_className;
        }

        /// <summary>
        /// A static field's value; default(T) with no device.
        /// </summary>
        public T GetStatic<T>(string a_fieldName)
        {
            Debug.LogWarning("AndroidJavaObject " + m_className + "." + a_fieldName + ": no Android device.");
            return default(T);
        }

        /// <summary>
        /// Calls a Java method; default(T) with no device.
        /// </summary>
        public T Call<T>(string a_methodName, params object[] a_args)
        {
            Debug.LogWarning("AndroidJavaObject " + m_className + "." + a_methodName + "(): no Android device.");
            return default(T);
        }

        /// <summary>
        /// Releases the Java reference.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A Java class on the device.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// Finds a Java class by name.
        /// </summary>
        public AndroidJavaClass(string a_className) : base(a_className)
        {
        }
    }
}
