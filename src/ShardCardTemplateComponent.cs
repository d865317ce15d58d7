/*
 * Shows a pooled shard model on a card while the card reports a shard appearance, and removes the
 * model when the appearance goes away. SetCard stores the card, builds the model if one applies
 * and registers the template with ShardManager. OnFree unregisters the template and destroys the
 * model. The bet, return and win handlers all lead into Refresh, which is the one place that
 * spawns or destroys the model.
 */
using Fentera;
using Fentera.Components;
using UnityEngine;

public class ShardCardTemplateComponent : CardTemplateComponent
{
	#region Fields

	/// <summary>
	/// Set by SetCard and cleared by OnFree. The handlers dereference it, so they must not run
	/// between OnFree and the next SetCard.
	/// </summary>
	Card m_card = null;
	Model m_currentShardInstance = null;

	#endregion

	#region Methods

	public override void SetCard(Card a_card)
	{
		m_card = a_card;

		Refresh(m_card);

		ShardManager.Instance.Add( this );
	}

	protected override void OnFree(Card a_card)
	{
		if( ShardManager.Instance )
		{
			ShardManager.Instance.Remove( this );
		}

		m_card = null;

		ClearShardModels();
	}

	public void OnCardBet(Card a_card)
	{
		// Only reacts to this exact card instance, before Refresh applies its own id check.
		if( a_card.CardData.InstanceId == m_card.CardData.InstanceId )
		{
			Refresh(a_card);
		}
	}

	public void OnCardReturn(Card a_card)
	{
		if( a_card.CardData.InstanceId == m_card.CardData.InstanceId )
		{
			Refresh( a_card );
		}
	}

	public void OnCardWin(Card a_card)
	{
		// Passes any card through; the id check in Refresh decides whether anything changes.
		Refresh( a_card );
	}

	public void Refresh( Card a_card )
	{
		// Matches on card id, not instance id, so any card sharing this card's id refreshes this
		// template, which shows its own card's shard on its own card.
		if( a_card.CardData.Id == m_card.CardData.Id )
		{
			TokenAppearance appearance = m_card.GetShardAppearance();
			if( appearance != null )
			{
				// Spawns only when no model exists, so repeated refreshes do not stack models. An
				// existing model is kept even if the appearance it came from changes.
				if( m_currentShardInstance == null )
				{
					var model = m_card.CardTemplate.AnimatedProp.Model;
					var modelAttachNode = model.FindAttachNode( "shard_scale" );

					m_currentShardInstance = SpawnShardModel( appearance, m_card, modelAttachNode );
				}
			}
			else
			{
				if( m_currentShardInstance != null )
				{
					ObjectUtils.Destroy( m_currentShardInstance.gameObject );
					m_currentShardInstance = null;
				}
			}
		}
	}

	Model SpawnShardModel( TokenAppearance a_appearance, Card a_card, Transform a_attachNode )
	{
		Model model = Model.CreateFromPool( a_appearance.ModelPrefab, a_attachNode, a_card.CardTemplate.AnimatedProp );
		model.Animator.SetTrigger( "idle_card" );
		return model;
	}

	void ClearShardModels()
	{
		if( m_currentShardInstance != null )
		{
			ObjectUtils.Destroy( m_currentShardInstance.gameObject );
			m_currentShardInstance = null;
		}
	}

	#endregion
}
