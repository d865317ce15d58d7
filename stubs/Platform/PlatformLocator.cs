// Stand-in for the platform that the game runs on (its sign-in, storage and leaderboards): no
// asynchronous work is pending unless a test sets it, and a score sent to the leaderboard or a count
// toward an achievement is logged.
using UnityEngine;

namespace Fentera.Platform
{
    public class Platform
    {
        /// <summary>
        /// Whether the platform is still reading or writing, such as signing the user in.
        /// </summary>
        public bool PerformingAsyncIO { get; set; }

        /// <summary>
        /// Sends a score to the challenge's leaderboard for the companion; there is no server, so it
        /// is logged.
        /// </summary>
        public void SetScore(string a_challenge, string a_companion, int a_score, int a_companionFreeScore)
        {
            Debug.Log("Leaderboard " + a_challenge + "_" + a_companion + ": " + a_score + " (" + a_companionFreeScore + " without a companion)");
        }

        /// <summary>
        /// Sends the count toward an achievement, which the platform unlocks once it is reached;
        /// there is no server, so it is logged.
        /// </summary>
        public void SetAchievementCount(string a_id, int a_count)
        {
            Debug.Log("Achievement " + a_id + ": " + a_count);
        }
    }

    public static class PlatformLocator
    {
        private static readonly Platform s_platform = new Platform();

        public static Platform GetCurrentPlatform()
        {
            return s_platform;
        }
    }
}
