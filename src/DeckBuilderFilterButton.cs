/*
 * One filter button: Init labels it with the filter's name, stores its index and wires the
 * selectable so a press raises OnSelected with this button. The filter bar turns that into a
 * SetActiveIndex call.
 */
using System;
using UnityEngine;

public class DeckBuilderFilterButton : MonoBehaviour
{
	public delegate void ButtonDelegate(DeckBuilderFilterButton a_button);

	[SerializeField]
	private UILabel m_label;

	[SerializeField]
	private UISelectable m_selectable;

	[SerializeField]
	private GameObject m_active;

	[SerializeField]
	private Color m_defaultColour;

	[SerializeField]
	private Color m_emptyColour;

	private int m_index;

	private DeckBuilderFilter m_filter;

	public ButtonDelegate OnSelected;

	public DeckBuilderFilter Filter => m_filter;

	public int Index => m_index;

	public UISelectable Selectable => m_selectable;

	public UILabel Label => m_label;

	public bool Empty
	{
		set
		{
			// Write-only; true shows the label in the empty colour, false in the default one.
			m_label.color = (value ? m_emptyColour : m_defaultColour);
		}
	}

	public void Init(DeckBuilderFilter a_filter, int a_index)
	{
		m_index = a_index;
		UIUtils.SetLabelText(Label, a_filter.Name, a_filter.StringLibrary);
		m_filter = a_filter;
		Selectable.SelectAction = Select;
		Empty = false;
	}

	public void ShowActive(bool a_tf)
	{
		m_active.SetActive(a_tf);
	}

	private void Select(UISelectable a_selectable)
	{
		if (OnSelected != null)
		{
			OnSelected(this);
		}
	}
}
