/*
 * Picks which deck-info panel to show for the deck builder's active mode: the companion panel for
 * companion modes, the basic one otherwise. The swap happens when the menu starts transitioning
 * in. Both panels are hidden at Start, and disabling hides the current panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckBuilderDeckInfoManager : MonoBehaviour
{
	[SerializeField]
	private Menu m_menu;

	[SerializeField]
	private DeckBuilderDeckInfoBasic m_basic;

	[SerializeField]
	private DeckBuilderDeckInfoCompanion m_companion;

	private DeckBuilderDeckInfo m_current;

	private DeckBuilderMode m_mode;

	private IEnumerable<DeckBuilderDeckInfo> DeckInfos
	{
		get
		{
			yield return m_basic;
			yield return m_companion;
		}
	}

	private void Awake()
	{
		m_menu.OnTransitionStart += OnMenuTransitionStart;
	}

	private void Start()
	{
		foreach (DeckBuilderDeckInfo deckInfo in DeckInfos)
		{
			deckInfo.Hide();
		}
	}

	private void OnMenuTransitionStart(Menu a_menu, bool a_in)
	{
		if (!a_in)
		{
			return;
		}
		if ((bool)DeckBuilder.Instance)
		{
			DeckBuilderMode activeMode = DeckBuilder.Instance.ActiveMode;
			DeckBuilderDeckInfo deckInfo = GetDeckInfo(activeMode);
			// Panels are switched only when the chosen panel changes, hiding the old one before
			// showing the new.
			if (m_current != deckInfo)
			{
				if ((bool)m_current)
				{
					m_current.Hide();
				}
				m_current = deckInfo;
				if ((bool)m_current)
				{
					m_current.Show(activeMode);
				}
			}
		}
	}

	private void OnDisable()
	{
		if ((bool)m_current)
		{
			m_current.Hide();
		}
		// Clearing m_current makes the next transition in show the panel again.
		m_current = null;
	}

	private DeckBuilderDeckInfo GetDeckInfo(DeckBuilderMode a_mode)
	{
		if (a_mode is CompanionDeckBuilderMode)
		{
			return m_companion;
		}
		return m_basic;
	}
}
