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
    private Token m_currentBet;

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
        a_callback();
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
