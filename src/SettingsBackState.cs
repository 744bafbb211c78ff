/// <summary>
/// What the top container reports about the back button. Value 0, NONE, is the state before the
/// first report: the back button does not act until a container reports BACK.
/// </summary>
public enum SettingsBackState
{
    NONE,
    BACK
}
