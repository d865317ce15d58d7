/*
 * Shows a deck's title, description, card counter and limit lines for platinum and brimstone cards
 * while a deck-builder mode is active. OnShow subscribes to the mode's card-count and hover
 * events, and OnHide removes them again. Count changes and refreshes both end in RefreshDisplay,
 * and hovering a card highlights the limit line of its rarity.
 */
using UnityEngine;

public class DeckBuilderDeckInfoBasic : DeckBuilderDeckInfo
{
	[SerializeField]
	private UILabel m_title;

	[SerializeField]
	private UILabel m_counter;

	[SerializeField]
	private UILabel m_description;

	[SerializeField]
	private UILabel m_platinumLimitLabel;

	[SerializeField]
	private UILabel m_brimstoneLimitLabel;

	[SerializeField]
	private StringLink m_rarityLimitStringLink;

	[SerializeField]
	private StringLink m_rarityNoLimitLink;

	[SerializeField]
	private Color m_limitLabelDefaultColour;

	[SerializeField]
	private Color m_limitLabelHighlightColour;

	protected override void OnShow(DeckBuilderMode a_mode)
	{
		base.OnShow(a_mode);
		// Each subscription here has a matching removal in OnHide; showing twice without hiding
		// would run the handlers twice per event.
		a_mode.OnCardCountChanged += RefreshDisplay;
		a_mode.OnBuildCardHoveredEvent += OnCardHovered;
		UIUtils.SetLabelText(m_title, a_mode.Title, UIManager.StringLibrary);
		UIUtils.SetLabelText(m_description, a_mode.Description, UIManager.StringLibrary);
		Refresh();
	}

	protected override void OnHide(DeckBuilderMode a_mode)
	{
		base.OnHide(a_mode);
		if (a_mode != null)
		{
			a_mode.OnCardCountChanged -= RefreshDisplay;
			a_mode.OnBuildCardHoveredEvent -= OnCardHovered;
		}
	}

	protected override void OnRefresh(DeckBuilderMode a_mode)
	{
		base.OnRefresh(a_mode);
		RefreshDisplay(a_mode);
	}

	private void OnCardHovered(Card a_card)
	{
		// With no card hovered, or a card of any other rarity, both labels go back to the default
		// colour.
		m_platinumLimitLabel.color = (((bool)a_card && a_card.Rarity == CardRarity.Platinum) ? m_limitLabelHighlightColour : m_limitLabelDefaultColour);
		m_brimstoneLimitLabel.color = (((bool)a_card && a_card.Rarity == CardRarity.Brimstone) ? m_limitLabelHighlightColour : m_limitLabelDefaultColour);
	}

	private void RefreshDisplay(DeckBuilderMode a_mode)
	{
		int count = a_mode.Source.Count;
		int cardLimit = a_mode.CardLimit;
		// For example, 28 cards in a 30-card deck shows "28/30".
		m_counter.text = count + "/" + cardLimit;
		UpdateRarityLimit(a_mode, m_platinumLimitLabel, CardRarity.Platinum);
		UpdateRarityLimit(a_mode, m_brimstoneLimitLabel, CardRarity.Brimstone);
	}

	private void UpdateRarityLimit(DeckBuilderMode a_mode, UILabel a_label, CardRarity a_rarity)
	{
		Dungeon.CardRarityRule rarityRule = a_mode.GetRarityRule(a_rarity);
		// A rule whose Rarity differs from the one asked for means the mode sets no limit on that
		// rarity, so the no-limit text is shown with just the rarity name.
		if (rarityRule.Rarity == a_rarity)
		{
			int rarityCount = DeckBuilderMode.TallyRarityRequirements(a_mode.Source, rarityRule);
			object[] labelParams = new object[3]
			{
				new StringReaderParam(GlobalStrings.Instance.GetRarityStringLink(a_rarity), GlobalStringLibrary.Instance),
				rarityCount,
				rarityRule.Limit
			};
			UIUtils.SetLabelText(a_label, m_rarityLimitStringLink, UIManager.StringLibrary, labelParams);
		}
		else
		{
			object[] labelParams = new object[1]
			{
				new StringReaderParam(GlobalStrings.Instance.GetRarityStringLink(a_rarity), GlobalStringLibrary.Instance)
			};
			UIUtils.SetLabelText(a_label, m_rarityNoLimitLink, UIManager.StringLibrary, labelParams);
		}
	}
}
