using System;

/// <summary>
/// Passes the device's back key to the one listener registered. Registering replaces the listener,
/// deregistering clears it (whatever is passed), and a press hands the listener the press: the
/// listener is taken off before it is called, so a listener that wants the next press too registers
/// again (BackButtonLogic does so on every press and whenever a popup closes).
/// </summary>
public static class GCBackButtonMessenger
{
    private static Action s_listener;

    /// <summary>
    /// Makes a_listener the one listener for the next back press.
    /// </summary>
    public static void RegisterListener(Action a_listener)
    {
        s_listener = a_listener;
    }

    /// <summary>
    /// Clears the listener; a_listener is not compared (callers pass null).
    /// </summary>
    public static void DeRegisterListener(Action a_listener)
    {
        s_listener = null;
    }

    /// <summary>
    /// What the back key calls: the listener is taken off and called. With none registered the
    /// press does nothing.
    /// </summary>
    public static void BackButtonPressed()
    {
        Action listener = s_listener;
        s_listener = null;

        if (listener != null)
        {
            listener();
        }
    }
}
