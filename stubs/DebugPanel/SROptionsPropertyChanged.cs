// Stand-in for the debug panel library: the delegate of SROptions.PropertyChanged, which the
// panel listens to so it can re-read one option.

/// <summary>
/// Raised by an options object when the property named a_propertyName has changed.
/// </summary>
public delegate void SROptionsPropertyChanged(object a_sender, string a_propertyName);
