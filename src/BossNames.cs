/*
 * Hands out boss names for each creature type, and uses a name from TwitchManager instead whenever
 * it supplies a non-empty one. Each creature has three groups of name pairs. Each group deals its
 * pairs without repeats until all are used, then refills. Save and Load carry every group's
 * undrawn indices plus the current Twitch name, so a restored session continues the same draw
 * sequence. A Twitch name is shown through one shared StringLink by overwriting that link's entry
 * in every locale of GlobalStringLibrary.
 */
using System;
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

public class BossNames : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no instance is alive.
    /// </summary>
    private static BossNames m_instance;

    [SerializeField] private Creature[] m_creatures;
    /// <summary>
    /// Shared link returned as both short and long name whenever a Twitch name is used. Its library
    /// entry is rewritten in place rather than a new key being created.
    /// </summary>
    [SerializeField] private StringLink m_twitchBossName;



    public static BossNames Instance
    {
        get { return m_instance; }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    public BossSaveData Save()
    {
        BossSaveData data = new BossSaveData();

        for (int i = 0; i < m_creatures.Length; i++)
        {
            Creature creature = m_creatures[i];
            data.CreatureSaveData.Add(creature.Save());
        }

        // Stores the text currently written for the shared link, so Load can write it back into
        // every locale.
        data.TwitchBossName = GlobalStringLibrary.Instance.Localise(m_twitchBossName.Key);

        return data;
    }

    public void Load(BossSaveData a_data)
    {
        for (int i = 0; i < a_data.CreatureSaveData.Count; i++)
        {
            BossCreatureSaveData data = a_data.CreatureSaveData[i];
            // Saved entries whose type matches no configured creature are skipped.
            Creature creature = GetCreature((CreatureType)data.CreatureType);

            if (creature != null)
            {
                creature.Load(data);
            }
        }

        SetTwitchBossName(a_data.TwitchBossName);
    }

    /// <summary>
    /// Returns false only when no Twitch name was chosen and no creature matches. A group with no
    /// pairs still returns true, with both names null.
    /// </summary>
    public bool GetCreatureName(CreatureType a_creatureType, int a_groupIndex, out StringLink a_shortName, out StringLink a_longName)
    {
        a_shortName = null;
        a_longName = null;

        TwitchManager twitchManager = TwitchManager.Instance;

        if (twitchManager != null)
        {
            string name = twitchManager.ChooseBossName();

            if (!string.IsNullOrEmpty(name))
            {
                // The library is updated before the link is handed out, so the link resolves to
                // this name.
                SetTwitchBossName(name);
                a_shortName = m_twitchBossName;
                a_longName = m_twitchBossName;
                return true;
            }
        }

        Creature creature = GetCreature(a_creatureType);

        if (creature == null)
        {
            return false;
        }

        Pair pair;

        switch (a_groupIndex)
        {
            case 0:
                pair = creature.GroupA.Get();
                break;

            case 1:
                pair = creature.GroupB.Get();
                break;

            case 2:
                pair = creature.GroupC.Get();
                break;

            default:
                // Thrown even after a creature was found, so callers must pass 0, 1 or 2.
                throw new NotSupportedException("Group Index is outside accepted range: 0,1,2 accepted. got: " + a_groupIndex);
        }

        if (pair != null)
        {
            a_shortName = pair.ShortName;
            a_longName = pair.LongName;
        }

        return true;
    }

    /// <summary>
    /// Linear search that returns the first creature of the given type, or null.
    /// </summary>
    private Creature GetCreature(CreatureType a_creatureType)
    {
        for (int i = 0; i < m_creatures.Length; i++)
        {
            Creature creature = m_creatures[i];

            if (creature.CreatureType == a_creatureType)
            {
                return creature;
            }
        }

        return null;
    }

    private bool SetTwitchBossName(string a_twitchBossName)
    {
        GlobalStringLibrary library = GlobalStringLibrary.Instance;

        if (library == null)
        {
            return false;
        }

        // Position of the shared link's key in Entries. The same position is then written in every
        // locale's Values list.
        int index = library.Entries.FindIndex(e => e.Key == m_twitchBossName.Key);

        if (index == -1)
        {
            return false;
        }

        List<Locale> locales = library.Locales;

        for (int i = 0; i < locales.Count; i++)
        {
            Locale locale = locales[i];
            locale.Values[index] = a_twitchBossName;
        }

        return true;
    }

    [Serializable]
    public class Creature
    {
        public CreatureType CreatureType;
        public Group GroupA;
        public Group GroupB;
        public Group GroupC;

        public BossCreatureSaveData Save()
        {
            BossCreatureSaveData data = new BossCreatureSaveData();
            data.CreatureType = (int)CreatureType;
            data.NamingIndicesA = GroupA.Save();
            data.NamingIndicesB = GroupB.Save();
            data.NamingIndicesC = GroupC.Save();
            return data;
        }

        public void Load(BossCreatureSaveData a_data)
        {
            GroupA.Load(a_data.NamingIndicesA);
            GroupB.Load(a_data.NamingIndicesB);
            GroupC.Load(a_data.NamingIndicesC);
        }
    }

    [Serializable]
    public class Group
    {
        [SerializeField] Pair[] m_namePairs;

        private List<int> m_nameIndices = new List<int>();

        /// <summary>
        /// Draws without replacement. With three pairs the indices refill to [0,1,2], and
        /// Random.Range(0,3) returns 0 to 2. If it returns 1, pair 1 is returned and [0,2] is left.
        /// After three draws the list is empty and refills.
        /// </summary>
        public Pair Get()
        {
            if (m_namePairs.Length == 0)
            {
                return null;
            }

            if (m_nameIndices.Count == 0)
            {
                for (int i = 0; i < m_namePairs.Length; i++)
                {
                    m_nameIndices.Add(i);
                }
            }

            int nameChoiceIndex = UnityEngine.Random.Range(0, m_nameIndices.Count);
            int nameIndex = m_nameIndices[nameChoiceIndex];

            m_nameIndices.RemoveAt(nameChoiceIndex);

            return m_namePairs[nameIndex];
        }

        /// <summary>
        /// Only undrawn indices are saved. An empty list means the next Get refills.
        /// </summary>
        public List<int> Save()
        {
            return new List<int>(m_nameIndices);
        }

        public void Load(List<int> a_data)
        {
            m_nameIndices = new List<int>(a_data);
        }
    }

    [Serializable]
    public class Pair
    {
        public StringLink ShortName;
        public StringLink LongName;
    }
}
