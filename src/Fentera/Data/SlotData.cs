using System;
using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// One save slot: its profile, or none while empty, and what the slot menu shows of it.
    /// </summary>
    [Serializable]
    public class SlotData
    {
        /// <summary>
        /// How far one add-on's content has been played, and its icon.
        /// </summary>
        [Serializable]
        public class Addon
        {
            public string AddonProgress;
            public string AddonIcon;
        }

        public int SlotIndex;
        public ProfileData ProfileData;
        public string SlotName = string.Empty;
        public string CurrentChallengeId;
        public string CurrentChallengeIcon;
        public string CurrentChallengeTranslatedName;
        public string CurrentLanguageId;
        public List<Addon> AddonProgress = new List<Addon>();
        public DateTime LastSavedTime;
        public bool UsesMods;
    }
}
