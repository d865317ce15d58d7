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
