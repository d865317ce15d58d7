/// <summary>
/// The state where a challenge is set up, entered again after a restart.
/// </summary>
public class GameState_ChallengeSetup : GameState
{
    /// <summary>
    /// Set when a challenge is restarted rather than chosen.
    /// </summary>
    public static bool m_restart;
}
