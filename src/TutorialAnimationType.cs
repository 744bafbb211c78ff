/// <summary>
/// The tutorial animation a pause or resume message is meant for.
/// </summary>
public enum TutorialAnimationType
{
    INTRO,
    OUTRO
}
