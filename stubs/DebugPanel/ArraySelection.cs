// Stand-in for the debug panel library's array-selection option value: a list of choices and
// the index of the chosen one.

/// <summary>
/// An option that picks one entry of array; index is the chosen entry.
/// </summary>
public struct ArraySelection
{
    /// <summary>
    /// The choices shown by the panel.
    /// </summary>
    public string[] array;

    /// <summary>
    /// The index of the chosen entry in array.
    /// </summary>
    public int index;
}
