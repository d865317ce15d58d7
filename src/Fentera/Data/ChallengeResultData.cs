using System;

namespace Fentera.Data
{
    /// <summary>
    /// The result of a challenge the player has played, by its id.
    /// </summary>
    [Serializable]
    public class ChallengeResultData
    {
        public string Id;

        public ChallengeResultData(string a_id)
        {
            Id = a_id;
        }
    }
}
