using System;
using UnityEngine;

/// <summary>
/// A challenge's setting: its icon, and the card table scene it is played on.
/// </summary>
public class ChallengePrefab : MonoBehaviour
{
    [Serializable]
    public class Setup
    {
        public CardTableScene CardTableScene = new CardTableScene();
    }

    [SerializeField]
    private string m_spriteName = string.Empty;
    [SerializeField]
    private Setup m_challengeSetup = new Setup();

    public string SpriteName
    {
        get { return m_spriteName; }
    }

    public Setup ChallengeSetup
    {
        get { return m_challengeSetup; }
    }
}
