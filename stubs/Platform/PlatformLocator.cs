// Stand-in for the platform that the game runs on (its sign-in, storage and leaderboards): no
// asynchronous work is pending unless a test sets it, and a score sent to the leaderboard is logged.
using UnityEngine;

namespace Fentera.Platform
{
    public class Platform
    {
        /// <summary>
        /// Whether the platform is still reading or writing, such as signing the user in.
        /// </summary>
        public bool PerformingAsyncIO { get; set; }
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
