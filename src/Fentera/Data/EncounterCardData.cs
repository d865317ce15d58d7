using System;

namespace Fentera.Data
{
    /// <summary>
    /// An encounter card as saved, with whether it was revealed and completed.
    /// </summary>
    [Serializable]
    public class EncounterCardData : CardData
    {
        public bool Revealed;
        public bool Complete;

        public EncounterCardData()
        {
        }

        public EncounterCardData(CardData a_other) : base(a_other)
        {
            EncounterCardData encounter = a_other as EncounterCardData;
            if (encounter != null)
            {
                Revealed = encounter.Revealed;
                Complete = encounter.Complete;
            }
        }
    }
}
