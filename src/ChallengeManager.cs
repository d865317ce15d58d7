using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's challenges, in tiers: the first challenge of the first tier starts the campaign.
/// </summary>
public class ChallengeManager : MonoBehaviour
{
    [Serializable]
    public class ChallengeTier
    {
        public List<ChallengeCard> Challenges = new List<ChallengeCard>();
    }

    private static ChallengeManager m_instance;
    public static ChallengeManager Instance { get { return m_instance; } }

    /// <summary>
    /// Told of each challenge as it ends.
    /// </summary>
    public static Action<Challenge> OnChallengeCompleted;

    [SerializeField]
    private List<ChallengeTier> m_tiers = new List<ChallengeTier>();

    public List<ChallengeCard> ChallengeCardPrefabs
    {
        get { return m_tiers.SelectMany(a_tier => a_tier.Challenges).ToList(); }
    }

    /// <summary>
    /// The first challenge of the first tier, or null when there is none.
    /// </summary>
    public ChallengeCard FirstCampaignChallengeCard
    {
        get { return m_tiers.Count > 0 && m_tiers[0].Challenges.Count > 0 ? m_tiers[0].Challenges[0] : null; }
    }

    /// <summary>
    /// Tells each challenge the tier it appears in.
    /// </summary>
    public void PopulateChallengeSets()
    {
        for (int i = 0; i < m_tiers.Count; ++i)
        {
            foreach (ChallengeCard challenge in m_tiers[i].Challenges)
            {
                challenge.Tier = i;
            }
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
