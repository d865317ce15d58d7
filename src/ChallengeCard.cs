using UnityEngine;

/// <summary>
/// The card of a challenge, with the token it gives for winning and the reward token it can give.
/// </summary>
public class ChallengeCard : Card
{
    [SerializeField]
    private TokenOwner m_tokenOwner;
    [SerializeField]
    private TokenOwner m_challengeRewardToken;
    [SerializeField]
    private bool m_canGiveTokens = true;
    [SerializeField]
    private bool m_canGiveRewards = true;
    [SerializeField]
    private ChallengePrefab m_challengePrefab;
    [SerializeField]
    private PlatformPresence m_platformPresence = new PlatformPresence();

    /// <summary>
    /// The tier of challenges it appears in.
    /// </summary>
    public int Tier { get; set; }

    /// <summary>
    /// Makes this the card of the challenge being played, starting the challenge if none is, with
    /// its status and record fresh.
    /// </summary>
    public void CreateChallenge()
    {
        Challenge challenge = Challenge.Instance != null ? Challenge.Instance : new GameObject("Challenge").AddComponent<Challenge>();
        challenge.Card = this;
        challenge.Status = Challenge.StatusType.Fail;
    }

    public ChallengePrefab ChallengePrefab
    {
        get { return m_challengePrefab; }
    }

    /// <summary>
    /// What the platform shows of a player on this challenge.
    /// </summary>
    public PlatformPresence PlatformPresence
    {
        get { return m_platformPresence; }
    }

    /// <summary>
    /// The library its texts are read from.
    /// </summary>
    public StringLibrary StringLibrary
    {
        get { return UIManager.StringLibrary; }
    }

    public TokenOwner TokenOwner
    {
        get { return m_tokenOwner; }
    }

    public TokenOwner ChallengeRewardToken
    {
        get { return m_challengeRewardToken; }
    }

    public bool CanGiveTokens
    {
        get { return m_canGiveTokens; }
    }

    public bool CanGiveRewards
    {
        get { return m_canGiveRewards; }
    }
}
