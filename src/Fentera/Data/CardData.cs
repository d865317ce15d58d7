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

        public CardData()
        {
        }

        public CardData(CardData a_other)
        {
            Id = a_other.Id;
            InstanceId = a_other.InstanceId;
        }
    }
}
