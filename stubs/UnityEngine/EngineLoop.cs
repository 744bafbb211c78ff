// Stand-in for Unity's player loop. Not a Unity type: the example and the tests drive time with
// EngineLoop.AdvanceFrame(deltaTime) and clear everything between starts with EngineLoop.Reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames: Start, Update, Invoke, coroutines, LateUpdate, deferred Destroy, end-of-frame
    /// coroutines.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static int s_frameCount;

        private sealed class PendingInvoke
        {
            public MonoBehaviour Target;
            public string MethodName;
            public double DueTime;
            public int Frame;
        }

        /// <summary>
        /// Runs one frame of a_deltaTime seconds.
        /// </summary>
        public static void AdvanceFrame(float a_deltaTime)
        {
            s_frameCount++;
            // deltaTime is taken exactly as the caller passes it. Unity scales it by
            // Time.timeScale and caps it at Time.maximumDeltaTime, but these lines apply neither,
            // and time advances by the same value.
            Time.s_deltaTime = a_deltaTime;
            Time.s_time += a_deltaTime;
            // Unity's realtimeSinceStartup follows the wall clock, independent of timeScale and of
            // how long the frames take. This stub advances it by the caller's delta, so it runs in
            // step with Time.time and never changes between frames.
            Time.s_realtimeSinceStartup += a_deltaTime;

            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (!behaviour.m_startCalled && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_startCalled = true;
                    object result = SendMessage(behaviour, "Start");
                    if (result is IEnumerator routine && behaviour.isActiveAndEnabled)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }

            RunMessage("Update");
            RunInvokes();
            RunCoroutines(false);
            RunMessage("LateUpdate");
            ProcessDestroyQueue();
            RunCoroutines(true);
            ProcessDestroyQueue();
        }

        /// <summary>
        /// Destroys every object (their OnDisable runs) and clears coroutines, invokes and time.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in s_gameObjects.ToArray())
            {
                if (!gameObject.m_isDestroyed && gameObject.transform.m_parent == null)
                {
                    gameObject.DestroyNow();
                }
            }
            foreach (GameObject gameObject in s_gameObjects.ToArray())
            {
                if (!gameObject.m_isDestroyed)
                {
                    gameObject.DestroyNow();
                }
            }
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_frameCount = 0;
            Time.s_deltaTime = 0f;
            Time.s_time = 0d;
            Time.s_realtimeSinceStartup = 0d;
            PlayerPrefs.ClearCache();
        }

        private static void RunMessage(string a_message)
        {
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (behaviour.m_startCalled && behaviour.isActiveAndEnabled)
                {
                    SendMessage(behaviour, a_message);
                }
            }
        }

        #region Messages

        /// <summary>
        /// Calls a parameterless method of that name (any access, declared on the type or a base),
        /// logging an exception as Unity does. Returns the method's result.
        /// </summary>
        internal static object SendMessage(object a_target, string a_methodName)
        {
            MethodInfo method = FindMessage(a_target.GetType(), a_methodName);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(a_target, null);
            }
            catch (TargetInvocationException exception)
            {
                LogException(exception.InnerException ?? exception);
                return null;
            }
        }

        internal static MethodInfo FindMessage(Type a_type, string a_methodName)
        {
            if (s_messageCache.TryGetValue((a_type, a_methodName), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type type = a_type; type != null && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject); type = type.BaseType)
            {
                found = type.GetMethod(a_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            s_messageCache[(a_type, a_methodName)] = found;
            return found;
        }

        internal static void LogException(Exception a_exception)
        {
            Debug.LogError(a_exception.GetType().Name + ": " + a_exception.Message + Environment.NewLine + a_exception.StackTrace);
        }

        #endregion Messages

        #region Invoke

        internal static void AddInvoke(MonoBehaviour a_target, string a_methodName, float a_time)
        {
            s_invokes.Add(new PendingInvoke
            {
                Target = a_target, MethodName = a_methodName, DueTime = Time.s_time + a_time, Frame = s_frameCount
            });
        }

        internal static void CancelInvokes(MonoBehaviour a_target)
        {
            s_invokes.RemoveAll(pending => ReferenceEquals(pending.Target, a_target));
        }

        private static void RunInvokes()
        {
            var due = s_invokes.FindAll(pending => pending.DueTime <= Time.s_time && pending.Frame < s_frameCount);
            due.Sort((a, b) => a.DueTime.CompareTo(b.DueTime));
            foreach (PendingInvoke pending in due)
            {
                // An earlier call may have cancelled this one.
                if (!s_invokes.Remove(pending) || pending.Target.m_isDestroyed)
                {
                    continue;
                }
                if (FindMessage(pending.Target.GetType(), pending.MethodName) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + pending.Target.GetType().Name + "." + pending.MethodName + " couldn't be called.");
                    continue;
                }
                SendMessage(pending.Target, pending.MethodName);
            }
        }

        #endregion Invoke

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour a_owner, IEnumerator a_routine)
        {
            var coroutine = new Coroutine(a_owner, a_routine);
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour a_owner)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.m_owner, a_owner))
                {
                    coroutine.m_isDone = true;
                    s_coroutines.Remove(coroutine);
                }
            }
        }

        private static void Step(Coroutine a_coroutine)
        {
            while (true)
            {
                bool hasMore;
                try
                {
                    hasMore = a_coroutine.m_routine.MoveNext();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    hasMore = false;
                }
                if (a_coroutine.m_isDone)
                {
                    // Stopped from inside its own step (its object was deactivated or destroyed).
                    return;
                }
                if (!hasMore)
                {
                    Finish(a_coroutine);
                    return;
                }

                object yielded = a_coroutine.m_routine.Current;
                a_coroutine.m_yieldFrame = s_frameCount;
                a_coroutine.m_wait = yielded;

                if (yielded is IEnumerator nested)
                {
                    if (a_coroutine.m_owner.m_isDestroyed || !a_coroutine.m_owner.gameObject.activeInHierarchy)
                    {
                        return;
                    }
                    yielded = StartCoroutine(a_coroutine.m_owner, nested);
                    a_coroutine.m_wait = yielded;
                }
                if (yielded is Coroutine child)
                {
                    if (child.m_isDone)
                    {
                        continue;
                    }
                    child.m_waitingParent = a_coroutine;
                    return;
                }
                if (yielded is WaitForSeconds wait)
                {
                    a_coroutine.m_resumeTime = Time.s_time + wait.m_seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine a_coroutine)
        {
            a_coroutine.m_isDone = true;
            s_coroutines.Remove(a_coroutine);
            Coroutine parent = a_coroutine.m_waitingParent;
            if (parent != null && !parent.m_isDone && ReferenceEquals(parent.m_wait, a_coroutine))
            {
                parent.m_wait = null;
                Step(parent);
            }
        }

        private static void RunCoroutines(bool a_endOfFrame)
        {
            var ready = new List<Coroutine>();
            foreach (Coroutine coroutine in s_coroutines)
            {
                if (IsReady(coroutine, a_endOfFrame))
                {
                    ready.Add(coroutine);
                }
            }
            foreach (Coroutine coroutine in ready)
            {
                if (!coroutine.m_isDone)
                {
                    Step(coroutine);
                }
            }
        }

        private static bool IsReady(Coroutine a_coroutine, bool a_endOfFrame)
        {
            object wait = a_coroutine.m_wait;
            if (wait is WaitForEndOfFrame)
            {
                return a_endOfFrame;
            }
            if (a_endOfFrame || a_coroutine.m_yieldFrame >= s_frameCount || wait is Coroutine)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.s_time >= a_coroutine.m_resumeTime;
            }
            if (wait is WaitUntil waitUntil)
            {
                try
                {
                    return waitUntil.m_predicate();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    a_coroutine.m_isDone = true;
                    s_coroutines.Remove(a_coroutine);
                    return false;
                }
            }
            if (wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            return true;
        }

        #endregion Coroutines

        #region Destroy

        internal static void QueueDestroy(Object a_object)
        {
            s_destroyQueue.Add(a_object);
        }

        private static void ProcessDestroyQueue()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object[] queued = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object destroyed in queued)
                {
                    if (!destroyed.m_isDestroyed)
                    {
                        destroyed.DestroyNow();
                    }
                }
            }
        }

        #endregion Destroy
    }
}
