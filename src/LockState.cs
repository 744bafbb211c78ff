/// <summary>
/// State of the lost-package challenge. The number is kept in the player save
/// (GamePlayerData.LostBoxChallengeState), so the values must never change. A new save holds 0,
/// which is UNAVAILABLE (the challenge is worked out afresh), never LOCKED.
/// </summary>
public enum LockState
{
    UNAVAILABLE = 0,
    AVAILABLE = 1,
    LOCKED = 2,
    UNLOCKED = 3
}
