/*
 * Shows the deck title, the description and the chosen companion's name, and in scored challenges
 * the best score and attempt count for that challenge and companion. It refreshes on every card
 * added to or removed from the deck. OnRefresh lays the table out again after hiding or showing
 * its rows.
 */
using Fentera.Data;
using UnityEngine;

public class DeckBuilderDeckInfoCompanion : DeckBuilderDeckInfo
{
	[SerializeField]
	private UILabel m_title;

	[SerializeField]
	private UITable m_table;

	[SerializeField]
	private UILabel m_description;

	[SerializeField]
	private UILabel m_name;

	[SerializeField]
	private GameObject m_highScorePivot;

	[SerializeField]
	private UILabel m_highScoreLabel;

	[SerializeField]
	private UISprite m_highScoreIcon;

	[SerializeField]
	private UILabel m_attemptsLabel;

	[SerializeField]
	private StringLink m_attemptsStringLink;

	[SerializeField]
	private float m_noNamePadding = 5f;

	protected override void OnShow(DeckBuilderMode a_mode)
	{
		base.OnShow(a_mode);
		m_highScoreIcon.color = UI2D.Instance.ColourScheme.GetTextColour("#PTS").Value;
		a_mode.OnCardAddedToDeck += OnAddOrRemoveCard;
		a_mode.OnCardRemovedFromDeck += OnAddOrRemoveCard;
		UIUtils.SetLabelText(m_title, a_mode.Title, UIManager.StringLibrary);
		UIUtils.SetLabelText(m_description, a_mode.Description, UIManager.StringLibrary);
		Refresh();
	}

	protected override void OnHide(DeckBuilderMode a_mode)
	{
		base.OnHide(a_mode);
		if (a_mode != null)
		{
			a_mode.OnCardAddedToDeck -= OnAddOrRemoveCard;
			a_mode.OnCardRemovedFromDeck -= OnAddOrRemoveCard;
		}
	}

	protected override void OnRefresh(DeckBuilderMode a_mode)
	{
		base.OnRefresh(a_mode);
		// This panel expects a CompanionDeckBuilderMode; the manager only sends that mode here.
		CompanionDeckBuilderMode companionDeckBuilderMode = a_mode as CompanionDeckBuilderMode;
		ScoreData scoreData = null;
		int attempts = 0;
		CompanionCard currentCompanionCardPrefab = companionDeckBuilderMode.CurrentCompanionCardPrefab;
		if ((bool)currentCompanionCardPrefab)
		{
			m_name.enabled = true;
			m_table.padding.y = 0f;
			AIRef primaryAIRef = currentCompanionCardPrefab.PrimaryAIRef;
			UIUtils.SetLabelText(m_name, primaryAIRef.Name, primaryAIRef.StringLibrary);
			if (Challenge.Instance.IsScored)
			{
				ProfileData profile = ProfileManager.Instance.Profile;
				string cardId = Challenge.Instance.Card.CardData.Id;
				string companionCardId = currentCompanionCardPrefab.CardData.Id;
				int companionTypes = (int)currentCompanionCardPrefab.CompanionTypeMask;
				ScoreData lastScore = ScoreUtils.GetLastScore(profile, cardId, companionCardId, companionTypes);
				// The high score is looked up only from an existing last score; with no prior
				// attempt scoreData stays null and the score row is hidden.
				if (lastScore != null)
				{
					scoreData = ScoreUtils.GetHighScore(profile, lastScore);
				}
				attempts = ScoreUtils.GetHistory(profile, cardId, companionCardId, companionTypes);
			}
		}
		else
		{
			m_name.enabled = false;
			// With no companion the name row is hidden and the table gets extra vertical padding
			// instead (5 by default).
			m_table.padding.y = m_noNamePadding;
		}
		if (scoreData != null)
		{
			m_highScorePivot.SetActive(true);
			// The total is wrapped in the same #PTS colour tag that the icon takes its colour
			// from.
			m_highScoreLabel.text = "[c][#PTS]" + ScoreUtils.CalculateTotal(scoreData) + "[-][/c]";
			UIUtils.SetLabelText(m_attemptsLabel, m_attemptsStringLink, attempts);
		}
		else
		{
			m_highScorePivot.SetActive(false);
		}
		// Reposition lays the table out again after the rows above were enabled or hidden.
		m_table.Reposition();
	}

	private void OnAddOrRemoveCard(Card a_card)
	{
		Refresh();
	}
}
