using UnityEngine;

/// <summary>
/// The studio's logger: writes to the engine log.
/// </summary>
public static class GCDebug
{
    /// <summary>
    /// Logs a_message.
    /// </summary>
    public static void Log(object a_message)
    {
        Debug.Log(a_message);
    }
}
