using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// A run's score: the challenge and companion it was played with, and each score it earned.
    /// </summary>
    [Serializable]
    public class ScoreData
    {
        /// <summary>
        /// One score of a category, earned by what the id names.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public int Category;
            public string Id;
            public int Value;
        }

        public string ChallengeCard;
        public string CompanionCard;
        public int CompanionType;
        public List<Entry> Scores = new List<Entry>();
    }
}
