using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The challenge tokens: those won and waiting to be given, the bet on the table, and the card
/// templates that show tokens.
/// </summary>
public class TokenManager : MonoBehaviour
{
    private static TokenManager m_instance;
    public static TokenManager Instance { get { return m_instance; } }

    private readonly List<TokenCardTemplateComponent> m_templates = new List<TokenCardTemplateComponent>();
    private readonly List<Token> m_pendingChallengeTokens = new List<Token>();
    private readonly List<Token> m_claimedTokens = new List<Token>();
    private Token m_currentBet;

    [SerializeField]
    private CardContainer m_displayContainer;
    [SerializeField]
    private CardContainer m_betContainer;
    [SerializeField]
    private float m_animationTime = 0.5f;

    /// <summary>
    /// Tokens won and not yet given.
    /// </summary>
    public List<Token> PendingChallengeTokens
    {
        get { return m_pendingChallengeTokens; }
    }

    public bool HasBet
    {
        get { return m_currentBet != null; }
    }

    public Token CurrentBet
    {
        get { return m_currentBet; }
    }

    /// <summary>
    /// Whether the challenge's tokens float over its card, as they do while they can still be won.
    /// </summary>
    public bool TokensFloating { get; private set; }

    public void FloatChallengeTokens(bool a_float)
    {
        TokensFloating = a_float;
    }

    /// <summary>
    /// The bet is won back: its token waits with the others to be given.
    /// </summary>
    public void BetTokenToPending(Token a_bet)
    {
        m_pendingChallengeTokens.Add(a_bet);
        m_currentBet = null;
    }

    /// <summary>
    /// Writes into the result the challenge's tokens that are waiting to be given: its owner token
    /// as the gold token, its reward token as the silver one. a_callback runs after.
    /// </summary>
    public void ApplyPendingData(Challenge a_challenge, Fentera.Data.ChallengeResultData a_result, Action a_callback)
    {
        ChallengeCard card = a_challenge.Card;
        if (card.TokenOwner != null && m_pendingChallengeTokens.Contains(card.TokenOwner.TokenInstance))
        {
            a_result.GoldTokenId = card.TokenOwner.TokenInstance.name;
        }
        a_result.SilverToken = card.ChallengeRewardToken != null && m_pendingChallengeTokens.Contains(card.ChallengeRewardToken.TokenInstance);
        if (a_callback != null)
        {
            a_callback();
        }
    }

    public bool AnyPendingActivations
    {
        get { return m_pendingChallengeTokens.Count > 0; }
    }

    /// <summary>
    /// Whether a token of the challenge being played has not been claimed yet.
    /// </summary>
    public bool HasUnclaimedChallengeTokens
    {
        get
        {
            ChallengeCard card = Challenge.Instance != null ? Challenge.Instance.Card : null;
            return card != null && ((card.TokenOwner != null && !m_claimedTokens.Contains(card.TokenOwner.TokenInstance)) || (card.ChallengeRewardToken != null && !m_claimedTokens.Contains(card.ChallengeRewardToken.TokenInstance)));
        }
    }

    /// <summary>
    /// Where a card goes to show its tokens: the bet's place, or the display.
    /// </summary>
    public CardContainer GetContainerForCard(Card a_card, bool a_bet)
    {
        return a_bet ? m_betContainer : m_displayContainer;
    }

    /// <summary>
    /// The tokens won become the player's, one after another, unless the run ended in a death,
    /// which loses them.
    /// </summary>
    public IEnumerator ActivatePending(PlayerDeathType a_deathType)
    {
        foreach (Token token in m_pendingChallengeTokens)
        {
            if (a_deathType == PlayerDeathType.None)
            {
                m_claimedTokens.Add(token);
            }
            yield return new WaitForSeconds(m_animationTime);
        }
        m_pendingChallengeTokens.Clear();
    }

    /// <summary>
    /// Plays the bet being lost on the card, then calls back.
    /// </summary>
    public IEnumerator PlayLoseBetAnimation(Card a_card, Action a_callback = null)
    {
        yield return new WaitForSeconds(m_animationTime);
        if (a_callback != null)
        {
            a_callback();
        }
    }

    /// <summary>
    /// Plays the tokens being lost from the card, then calls back.
    /// </summary>
    public IEnumerator PlayLoseBetAnimation(List<Token> a_tokens, Card a_card, Action a_callback)
    {
        return PlayLoseBetAnimation(a_card, a_callback);
    }

    /// <summary>
    /// The challenge is over: the cards that show its tokens show what is claimed now.
    /// </summary>
    public void OnChallengeComplete()
    {
        ChallengeCard card = Challenge.Instance != null ? Challenge.Instance.Card : null;
        if (card != null)
        {
            foreach (TokenCardTemplateComponent template in m_templates.ToArray())
            {
                template.OnCardWin(card);
            }
        }
    }

    public void Add(TokenCardTemplateComponent a_template)
    {
        m_templates.Add(a_template);
    }

    public void Remove(TokenCardTemplateComponent a_template)
    {
        m_templates.Remove(a_template);
    }

    /// <summary>
    /// The bet is lost; a_callback runs after.
    /// </summary>
    public IEnumerator LoseBet(Action a_callback)
    {
        m_currentBet = null;
        yield return null;
        if (a_callback != null)
        {
            a_callback();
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
