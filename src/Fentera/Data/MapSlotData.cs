using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// A map slot as saved or authored: what may be dealt to it, whether it is the entry, how many
    /// times it is hidden, its cards and spices, and which of them are hidden.
    /// </summary>
    [Serializable]
    public class MapSlotData
    {
        public int AllowedCategories;
        public int HideCounter;
        public bool Entry;
        public List<CardData> CardData = new List<CardData>();
        public List<SpiceData> SpiceData = new List<SpiceData>();
        public List<string> HiddenCards = new List<string>();
        public List<string> HiddenSpices = new List<string>();
    }
}
