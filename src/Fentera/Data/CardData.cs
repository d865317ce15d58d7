using System;

namespace Fentera.Data
{
    /// <summary>
    /// A card as saved: the id its copies share and the id of this copy.
    /// </summary>
    [Serializable]
    public class CardData
    {
        public string Id;
        public string InstanceId;

        /// <summary>
        /// Made when needed rather than dealt from a deck.
        /// </summary>
        public bool InstantiatedOnDemand;

        /// <summary>
        /// The points the card scores, once changed from its own.
        /// </summary>
        public int? ModifiedScoreValue;

        public CardData()
        {
        }

        public CardData(CardData a_other)
        {
            Id = a_other.Id;
            InstanceId = a_other.InstanceId;
            InstantiatedOnDemand = a_other.InstantiatedOnDemand;
            ModifiedScoreValue = a_other.ModifiedScoreValue;
        }
    }
}
