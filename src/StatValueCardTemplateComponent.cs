/*
 * Shows a stat card's value in a label and pulses the label when the card reports that a change
 * was shown. SetCard writes the current value and subscribes to the card's update and change-shown
 * events. OnFree unsubscribes, so it must receive the same card that SetCard did.
 */
using Fentera.Animation;
using System.Collections.Generic;
using UnityEngine;

public class StatValueCardTemplateComponent : CardTemplateComponent
{
	#region Fields

	[SerializeField]
	private UILabel m_label = null;
	private GoTween m_pulseTween = null;

	#endregion

	#region Properties

	public override IEnumerable<UILabel> WearLabels
	{
		get
		{
			yield return m_label;
		}
	}

	#endregion

	#region Methods

	private static readonly GoTweenConfig s_statChangeTween = new GoTweenConfig().scale( 2f, false ).setEaseType( GoEaseType.Punch );

	private Vector3 m_startingScale;
	/// <summary>
	/// Caches the label's resting scale so that an interrupted pulse can be undone.
	/// </summary>
	void Awake()
	{
		m_startingScale = m_label.transform.localScale;
	}

	public override void SetCard( Card a_card )
	{
		StatCard statCard = a_card as StatCard;
		if( statCard == null )
			return;

		OnStatChanged( statCard );

		statCard.OnStatUpdated += OnStatChanged;
		statCard.OnStatChangeShown += OnStatChangeShown;
	}

	protected override void OnFree( Card a_card )
	{
		StatCard statCard = a_card as StatCard;
		if( statCard == null )
			return;
		statCard.OnStatUpdated -= OnStatChanged;
		statCard.OnStatChangeShown -= OnStatChangeShown;
	}

	private void OnStatChanged( StatCard a_statCard )
	{
		m_label.text = a_statCard.GetStatValueString();
	}

	void OnStatChangeShown( StatCard a_statCard )
	{
		// Reset for abruptly stopped tweens
		if( m_pulseTween != null )
		{
			m_pulseTween.destroy();
			m_label.transform.localScale = m_startingScale;
		}

		// Each change starts a new pulse, so back-to-back changes restart the two-second animation
		// rather than overlapping.
		m_pulseTween = Go.to( m_label.transform, 2f, s_statChangeTween );
	}

	#endregion
}
