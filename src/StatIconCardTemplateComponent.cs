/*
 * Sets the sprite to a stat card's icon name when the card is bound; other card types leave the
 * sprite unchanged.
 */
using UnityEngine;

public class StatIconCardTemplateComponent : CardTemplateComponent
{
	#region Fields

	[SerializeField]
	private UISprite m_sprite = null;

	#endregion

	#region Methods

	public override void SetCard( Card a_card )
	{
		StatCard statCard = a_card as StatCard;
		if( statCard != null )
		{
			m_sprite.spriteName = statCard.IconName;
		}
	}

	#endregion
}
