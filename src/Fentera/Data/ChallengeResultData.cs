using System;

namespace Fentera.Data
{
    /// <summary>
    /// The result of a challenge the player has ended: the gold token it gave, if any, and whether
    /// it gave a silver one.
    /// </summary>
    [Serializable]
    public class ChallengeResultData
    {
        public string Id;
        public string GoldTokenId;
        public bool SilverToken;

        public ChallengeResultData(string a_id)
        {
            Id = a_id;
        }
    }
}
