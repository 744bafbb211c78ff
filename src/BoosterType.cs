/// <summary>
/// The boosters a run can use. The values run 0 to 4 in the order of the booster icon lists
/// (LevelEditorBoosterPlayerInput indexes its icons by the value), the same order in which
/// BoosterManager gives each booster its duration. An unset BoosterType holds BALLOON_STACK.
/// </summary>
public enum BoosterType
{
    BALLOON_STACK,
    JUMP_GLIDE,
    MONSTER_MINI,
    STACK_FREEZE,
    TURBO_BOOST
}
