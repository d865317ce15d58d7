using System;

namespace Fentera.Data
{
    /// <summary>
    /// A challenge as the profile keeps it: how many times it was attempted and completed.
    /// </summary>
    [Serializable]
    public class ChallengeData
    {
        public string Id;
        public int TimesAttempted;
        public int TimesCompleted;
    }
}
