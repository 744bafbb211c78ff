/// <summary>
/// The environments a work order can take place in. The number is what the data files hold
/// (work orders, environments, level-up rewards).
/// </summary>
public enum EnvironmentType
{
    COUNTRYSIDE = 0,
    CITY = 1
}
