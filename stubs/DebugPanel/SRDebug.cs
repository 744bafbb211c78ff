// Stand-in for the debug panel library's entry point. Init binds the panel to the game's
// SROptions.Current and follows its change notifications; there is no panel to draw here, so a
// refresh is written to the log.
using UnityEngine;

/// <summary>
/// The debug panel.
/// </summary>
public static class SRDebug
{
    private static SROptions s_options;

    /// <summary>
    /// Binds the panel to SROptions.Current (once) and listens for changed options.
    /// </summary>
    public static void Init()
    {
        if (s_options != null)
        {
            return;
        }

        s_options = SROptions.Current;
        s_options.PropertyChanged += OnOptionChanged;
        Debug.Log("SRDebug - panel bound to SROptions");
    }

    private static void OnOptionChanged(object a_sender, string a_propertyName)
    {
        Debug.Log("SRDebug - refresh option " + a_propertyName);
    }
}
