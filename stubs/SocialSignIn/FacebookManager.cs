// Stand-in for the studio's social sign-in wrapper. The player is logged out until a test's own
// call (SetLoggedIn) logs in.

/// <summary>
/// The player's social sign-in session.
/// </summary>
public class FacebookManager
{
    private static FacebookManager s_instance;

    /// <summary>
    /// The one session, made on first use.
    /// </summary>
    public static FacebookManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new FacebookManager();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// Whether the player is logged in.
    /// </summary>
    public bool IsLoggedIn { get; private set; }

    /// <summary>
    /// Test hook that plays the player: logs in (true) or out (false).
    /// </summary>
    public void SetLoggedIn(bool a_isLoggedIn)
    {
        IsLoggedIn = a_isLoggedIn;
    }
}
