/*
 * Shows token models on a card. Challenge cards can show a token for the token owner and a second
 * one for the challenge reward; other cards show a single token taken from the card's token
 * appearance. SetCard stores the card, spawns whatever applies and registers with TokenManager.
 * OnFree unregisters and destroys both models. The bet, return and win handlers all lead into
 * OnTokenSpriteRefresh, which spawns a missing model or destroys one that no longer applies.
 */
using Fentera;
using Fentera.Components;
using UnityEngine;

public class TokenCardTemplateComponent : CardTemplateComponent
{
	#region Fields

	private Card m_card = null;
	private Model m_currentTokenInstance = null;
	/// <summary>
	/// Used only for challenge cards; holds the reward token model.
	/// </summary>
	private Model m_challengeTokenInstance = null;

	#endregion

	#region Methods

	public override void SetCard( Card a_card )
	{
		m_card = a_card;

		OnTokenSpriteRefresh( a_card );

		TokenManager.Instance.Add( this );
	}

	protected override void OnFree( Card a_card )
	{
		if( TokenManager.Instance )
		{
			TokenManager.Instance.Remove( this );
		}

		m_card = null;

		ClearTokenModels();
	}

	/// <summary>
	/// Only reacts to the same card instance. OnCardWin below passes any card through and leaves
	/// filtering to the id check in the refresh.
	/// </summary>
	public void OnCardBet( Card a_card )
	{
		if( a_card.CardData.InstanceId == m_card.CardData.InstanceId )
		{
			OnTokenSpriteRefresh( a_card );
		}
	}

	public void OnCardReturn( Card a_card )
	{
		if( a_card.CardData.InstanceId == m_card.CardData.InstanceId )
		{
			OnTokenSpriteRefresh( a_card );
		}
	}

	public void OnCardWin( Card a_card )
	{
		OnTokenSpriteRefresh( a_card );
	}

	public void OnTokenSpriteRefresh( Card a_card )
	{
		// Any card sharing this card's id refreshes this template, which shows its own card's
		// tokens on its own card.
		if( a_card.CardData.Id == m_card.CardData.Id )
		{
			ChallengeCard challengeCard = m_card as ChallengeCard;
			if( challengeCard != null )
			{
				// If the token owner is assigned and can be collected.. and the token has not been collected.
				if( challengeCard.TokenOwner != null && challengeCard.CanGiveTokens && !TokenManager.Instance.PendingChallengeTokens.Contains( challengeCard.TokenOwner.TokenInstance ) )
				{
					// Spawned once; a token already shown stays until the conditions above stop
					// holding.
					if( m_currentTokenInstance == null )
					{
						var model = m_card.CardTemplate.AnimatedProp.Model;
						var modelAttachNode = model.FindAttachNode( "token_scale" );

						m_currentTokenInstance = SpawnTokenModel( challengeCard.TokenOwner.AppearancePrefab, m_card, modelAttachNode );
					}

				}
				else // No token... clean up instance.
				{
					if( m_currentTokenInstance != null)
					{
						GameObject.DestroyImmediate( m_currentTokenInstance.gameObject);
						m_currentTokenInstance = null; 
					}
				}

				// Checked after the owner token, so the attach node choice sees its current state:
				// with an owner token present the reward goes to token_scale_silver, otherwise it
				// takes token_scale.
				if( challengeCard.ChallengeRewardToken != null && challengeCard.CanGiveRewards && !TokenManager.Instance.PendingChallengeTokens.Contains( challengeCard.ChallengeRewardToken.TokenInstance ) )
				{
					if( m_challengeTokenInstance == null )
					{
						var model = m_card.CardTemplate.AnimatedProp.Model;
						var modelAttachNode = model.FindAttachNode( m_currentTokenInstance != null ? "token_scale_silver" : "token_scale" );

						m_challengeTokenInstance = SpawnTokenModel( challengeCard.ChallengeRewardToken.AppearancePrefab, m_card, modelAttachNode );
					}
				}
				else
				{
					if( m_challengeTokenInstance != null )
					{
						GameObject.DestroyImmediate( m_challengeTokenInstance.gameObject );
						m_challengeTokenInstance = null;
					}
				}
			}
			else
			{
				// A non-challenge card shows one token, present exactly while GetTokenAppearance
				// returns a value.
				TokenAppearance appearance = m_card.GetTokenAppearance();
				if( appearance != null )
				{
					if( m_currentTokenInstance == null )
					{
						var model = m_card.CardTemplate.AnimatedProp.Model;
						var modelAttachNode = model.FindAttachNode( "token_scale" );

						m_currentTokenInstance = SpawnTokenModel( appearance, m_card, modelAttachNode );
					}
				}
				else
				{
					if( m_currentTokenInstance != null )
					{
						ObjectUtils.Destroy( m_currentTokenInstance.gameObject );
						m_currentTokenInstance = null;
					}
				}
			}
		}
	}

	Model SpawnTokenModel( TokenAppearance a_appearance, Card a_card, Transform a_attachNode )
	{
		Model model = Model.CreateFromPool( a_appearance.ModelPrefab, a_attachNode, a_card.CardTemplate.AnimatedProp );
		model.Animator.SetTrigger( "idle_card" );
		return model;
	}

	/// <summary>
	/// Destroys the reward model first, then the main one. Both fields are set to null so that a
	/// later SetCard starts from an empty card.
	/// </summary>
	void ClearTokenModels()
	{
		if( m_challengeTokenInstance != null )
		{
			GameObject.DestroyImmediate( m_challengeTokenInstance.gameObject );
			m_challengeTokenInstance = null;
		}

		if( m_currentTokenInstance != null )
		{
			ObjectUtils.Destroy( m_currentTokenInstance.gameObject );
			m_currentTokenInstance = null;
		}
	}

	#endregion
}
