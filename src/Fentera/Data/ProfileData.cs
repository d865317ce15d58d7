using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fentera.Data
{
    /// <summary>
    /// A player's profile, as saved: the version it was saved by, its settings, its run in
    /// progress if any, the challenges played, the equipment counts, the caravan's state and the
    /// shops' trade.
    /// </summary>
    public class ProfileData
    {
        public int Version;
        public KeyData KeyData = new KeyData();
        public SaveData SaveData;
        public List<ChallengeData> ChallengeData = new List<ChallengeData>();
        public ChallengeResultData LastChallengeResult;
        public List<ScoreData> RunHistory = new List<ScoreData>();
        public List<ScoreData> HighScores = new List<ScoreData>();
        public List<EquipmentData> EquipmentData = new List<EquipmentData>();
        public int CaravanEnvironmentState;
        public List<string> Addons = new List<string>();
        public ShopData ShopData = new ShopData();

        /// <summary>
        /// The counts toward the platform's achievements, by achievement id.
        /// </summary>
        public Dictionary<string, int> AchievementCounts = new Dictionary<string, int>();

        /// <summary>
        /// The ids of the cards the player has been shown.
        /// </summary>
        public List<string> SeenCards = new List<string>();

        /// <summary>
        /// The Twitch account that the chat logs in with.
        /// </summary>
        public string TwitchUsername;
        public string TwitchOAuth;
    }

    /// <summary>
    /// The profile's settings and flags: whole numbers by name.
    /// </summary>
    public class KeyData
    {
        [JsonProperty]
        private Dictionary<string, int> m_ints = new Dictionary<string, int>();

        public bool HasIntKey(string a_key)
        {
            return m_ints.ContainsKey(a_key);
        }

        public int GetInt(string a_key, int a_default)
        {
            int value;
            return m_ints.TryGetValue(a_key, out value) ? value : a_default;
        }

        public void SetInt(string a_key, int a_value)
        {
            m_ints[a_key] = a_value;
        }
    }
}
