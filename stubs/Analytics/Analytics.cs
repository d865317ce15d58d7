// Stand-in for the analytics endpoint behind the game's Analytics: there is no server, so each event
// the game posts or caches is written to the log.
using UnityEngine;

public static class Analytics
{
    public static void CacheTrialOutcomes(TrialCard a_card)
    {
        Debug.Log("Analytics: cache trial outcomes of " + a_card.name);
    }

    /// <summary>
    /// Starts a new session of events.
    /// </summary>
    public static void Reset()
    {
        Debug.Log("Analytics: reset");
    }

    public static void PostChallengeContinue()
    {
        Debug.Log("Analytics: challenge continued");
    }

    public static void PostChallengeStart()
    {
        Debug.Log("Analytics: challenge started");
    }

    public static void PostChallengeResult(Challenge.StatusType a_status)
    {
        Debug.Log("Analytics: challenge result " + a_status);
    }

    public static void PostCombatSuccess()
    {
        Debug.Log("Analytics: combat won");
    }

    public static void PostCombatFailure()
    {
        Debug.Log("Analytics: combat lost");
    }
}
