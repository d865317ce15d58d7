using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records whether the challenge's gold token is won, playing the lose-bet animation before ending
/// when it is lost.
/// </summary>
[Name("Set Gold Challenge Token")]
[Category("Challenge")]
public class SetGoldTokenTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_winToken = new BBParameter<bool>( false );


    protected override string info
    {
        get
        {
            return "Win Gold: " + m_winToken;
        }
    }

    protected sealed override void OnExecute()
    {
        base.OnExecute();

        StartCoroutine( UpdateTokenState() );

    }

    private IEnumerator UpdateTokenState()
    {
        Challenge.Instance.WinGoldToken = m_winToken;
        // The animation runs only when the challenge card can give tokens and its owner holds a
        // token instance.
        if (m_winToken == false && Challenge.Instance.Card.CanGiveTokens && Challenge.Instance.Card.TokenOwner.TokenInstance != null )
        {
            TokenManager tokenManager = TokenManager.Instance;
            List<Token> tokenList = new List<Token>();
            tokenList.Add( Challenge.Instance.Card.TokenOwner.TokenInstance );
            yield return StartCoroutine( tokenManager.PlayLoseBetAnimation( tokenList , Challenge.Instance.Card , null ) );
        }

        EndAction();
    }
}
