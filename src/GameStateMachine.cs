using System;
using UnityEngine;

/// <summary>
/// Holds the game's current state. It starts in GameState.NONE.
/// </summary>
public class GameStateMachine : MonoBehaviour
{
    private GameState m_currentState = GameState.NONE;

    /// <summary>
    /// Raised with the state each time a state is entered, a forced re-entry included.
    /// </summary>
    public event Action<GameState> StateChanged;

    public GameState CurrentState
    {
        get { return m_currentState; }
    }

    /// <summary>
    /// Enters a_state. Asking for the current state does nothing unless a_forceReEnter is true, in
    /// which case the state is entered again.
    /// </summary>
    public void ChangeState(GameState a_state, bool a_forceReEnter = false)
    {
        if (a_state == m_currentState && !a_forceReEnter)
        {
            return;
        }

        m_currentState = a_state;

        if (StateChanged != null)
        {
            StateChanged(a_state);
        }
    }
}
