using System;

namespace Fentera.Data
{
    /// <summary>
    /// A run in progress, as saved: its challenge, the player's stats, and the card that the shards
    /// are bet on, if any.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public CardData ChallengeCardData = new CardData();
        public int Gold;
        public int Food;
        public int Fame;
        public float Health;
        public string ShardBet;
    }
}
