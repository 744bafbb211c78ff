using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-frame timers kept in static state, one pending action per enum key, shared by all callers.
/// The collections exist only after the singleton's Awake, so earlier static calls throw
/// NullReferenceException.
/// </summary>
public class DelayedAction : MonoBehaviour
{
    #region static
    public static DelayedAction DelayedActionSingleton = null;

    static Dictionary<Enum, float> m_timers;

    static Dictionary<Enum, Action> m_actions;

    static bool m_pauseAll;

    static List<Enum> m_pauseList;
    #endregion static

    #region Static Methods
    /// <summary>
    /// Add a delayed action.
    /// </summary>
    /// <param name="a_key"></param>
    /// <param name="a_delayInSeconds"></param>
    /// <param name="a_onComplete"></param>
    public static void Add(Enum a_key, float a_delayInSeconds, Action a_onComplete)
    {
        // A key that is already pending is ignored; the first delay and callback are kept.
        if (m_timers.ContainsKey(a_key) == false)
        {
            m_timers.Add(a_key, a_delayInSeconds);
            m_actions.Add(a_key, a_onComplete);
        }
    }

    /// <summary>
    /// Remove a currently added delayed action by key.
    /// </summary>
    /// <param name="a_key"></param>
    public static void Remove(Enum a_key)
    {
        if (m_timers.ContainsKey(a_key))
        {
            m_timers.Remove(a_key);
            m_actions.Remove(a_key);
        }
        else
        {
            Debug.LogError(a_key + " cannot be found.");
        }
    }

    /// <summary>
    /// Pause a timer.
    /// </summary>
    /// <param name="a_key"></param>
    public static void Pause(Enum a_key)
    {
        // A key may be paused before it is added, and it stays frozen until resumed. PauseAll and
        // ResumeAll leave this list untouched.
        if (m_pauseList.Contains(a_key) == false)
        {
            m_pauseList.Add(a_key);
        }
        else
        {
            Debug.LogWarning(a_key + " is already paused.");
        }
    }

    /// <summary>
    /// Resume a timer.
    /// </summary>
    /// <param name="a_key"></param>
    public static void Resume(Enum a_key)
    {
        if (m_pauseList.Contains(a_key))
        {
            m_pauseList.Remove(a_key);
        }
        else
        {
            Debug.LogError(a_key + " was not paused.");
        }
    }

    /// <summary>
    /// Pause all timers.
    /// </summary>
    public static void PauseAll()
    {
        m_pauseAll = true;
    }

    /// <summary>
    /// Resume all timers.
    /// </summary>
    public static void ResumeAll()
    {
        m_pauseAll = false;
    }
    #endregion Static Methods

    #region Instance Methods
    /// <summary>
    /// Called only once when the script takes an existance.
    /// </summary>
    void Awake()
    {
        if (DelayedActionSingleton != null)
        {
            Destroy(GetComponent<DelayedAction>());
        }
        else
        {
            DelayedActionSingleton = this;
            ClearAll();
        }
    }

    /// <summary>
    /// Called when the object is disabled.
    /// </summary>
    void OnDisable()
    {
        // Disabling the singleton drops every pending action without calling it. A second instance
        // destroying itself leaves the shared state alone.
        if (DelayedActionSingleton == this)
        {
            ClearAll();
        }
    }

    /// <summary>
    /// Clear all added actions.
    /// </summary>
    public void ClearAll()
    {
        m_pauseAll = false;
        m_timers = new Dictionary<Enum, float>();
        m_actions = new Dictionary<Enum, Action>();
        m_pauseList = new List<Enum>();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        if (m_pauseAll) return;

        // Loops over a copy of the keys because firing removes entries and callbacks may add or
        // remove others. The ContainsKey check skips keys already removed this frame.
        foreach (Enum key in new List<Enum>(m_timers.Keys))
        {
            if (m_pauseList.Contains(key) || !m_timers.ContainsKey(key)) 
            {
                continue;
            }

            // An action fires on the frame after its time reaches zero. For example, a delay of
            // 0.1 with 0.04-second frames goes 0.06, 0.02, -0.02 and fires on the fourth frame.
            // Scaled deltaTime means a time scale of 0 stalls every timer.
            if (m_timers[key] <= 0)
            {
                callAction(key);
            }
            else
            {
                m_timers[key] -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Calls the action passed through Add.
    /// </summary>
    /// <param name="a_key"></param>
    private void callAction(Enum a_key)
    {
        if (m_actions.ContainsKey(a_key))
        {
            // The key is still present while the callback runs, so a callback that re-adds its own
            // key is skipped by Add, and Remove then deletes the entry. If the callback throws,
            // the entry stays and fires again next frame.
            m_actions[a_key]();
            Remove(a_key);
        }
    }
    #endregion Instance Methods
}
