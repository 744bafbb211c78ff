/// <summary>
/// The screen shown when a run ends: saving the active powerups, or skipping through an advert.
/// </summary>
public enum GameOverScreenType
{
    SavePowerups,
    SkipViaAd
}
