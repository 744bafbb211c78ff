// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame, WaitUntil and AsyncOperation (EngineLoop resumes what waits on them).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the values a coroutine yields to wait.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_isDone;
        internal object m_wait;
        internal int m_yieldFrame;
        internal double m_resumeTime;
        internal Coroutine m_waitingParent;

        internal Coroutine(MonoBehaviour a_owner, IEnumerator a_routine)
        {
            m_owner = a_owner;
            m_routine = a_routine;
        }
    }

    /// <summary>
    /// Waits the given seconds of game time.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        /// <summary>
        /// Waits a_seconds of game time.
        /// </summary>
        public WaitForSeconds(float a_seconds)
        {
            m_seconds = a_seconds;
        }
    }

    /// <summary>
    /// Waits until the end of the frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Waits until a predicate is true (checked once a frame).
    /// </summary>
    public sealed class WaitUntil
    {
        internal readonly Func<bool> m_predicate;

        /// <summary>
        /// Waits until a_predicate returns true.
        /// </summary>
        public WaitUntil(Func<bool> a_predicate)
        {
            m_predicate = a_predicate;
        }
    }

    /// <summary>
    /// An operation that completes later; yielding it waits until isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }

        /// <summary>
        /// True once the operation has completed.
        /// </summary>
        public virtual bool isDone
        {
            get { return true; }
        }
    }
}
