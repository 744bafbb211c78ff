/// <summary>
/// How a run failed: the run timer ran out, the last package fell off, or the roof rack hit the
/// ground.
/// </summary>
public enum RunResult
{
    TIME_FAIL,
    PACKAGE_FAIL,
    CRASH_FAIL
}
