/*
 * Builds a row of filter buttons separated by dividers, tracks which one is active and reports
 * changes through OnFilterSelected. Filters are picked by clicking a button or by the left and
 * right nav buttons, which step the active index one place at a time. The nav controls are shown
 * only while the active device class is a controller. Init rebuilds the row whenever the filter
 * set changes.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class DeckBuilderFilterBar : NavBar
{
	public delegate void IndexDelegate(int a_index);

	[SerializeField]
	private DeckBuilderFilterBarControlSet m_controlSet;

	[SerializeField]
	private DeckBuilderFilterButton m_buttonPrefab;

	[SerializeField]
	private UIGrid m_grid;

	[SerializeField]
	private GameObject m_dividerPrefab;

	[SerializeField]
	private UISelectableGroup m_selectableGroup;

	[SerializeField]
	private UISprite m_underline;

	private List<DeckBuilderFilterButton> m_buttons = new List<DeckBuilderFilterButton>();

	private List<GameObject> m_dividers = new List<GameObject>();

	/// <summary>
	/// Set to -1 after Init, meaning no filter is active yet.
	/// </summary>
	private int m_activeIndex;

	private bool m_showing;

	/// <summary>
	/// When false, Next and Prev ignore nav presses; clicking a button still changes the filter.
	/// </summary>
	private bool m_allowInput = true;

	public IndexDelegate OnFilterSelected;

	public int ActiveIndex => m_activeIndex;

	public bool IsEmpty => m_buttons.Count == 0;

	public bool AllowInput
	{
		get
		{
			return m_allowInput;
		}
		set
		{
			m_allowInput = value;
		}
	}

	protected override NavBarControlSet ControlSet => m_controlSet;

	protected override void OnEnable()
	{
		base.OnEnable();
		UIInputManager.OnInputButton += OnInputButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UIInputManager.OnInputButton -= OnInputButton;
	}

	protected override void Start()
	{
		base.Start();
		m_controlSet.RightButton.Set(new NavBarButton.Data
		{
			Action = Next,
			AllowKMInput = false
		});
		m_controlSet.LeftButton.Set(new NavBarButton.Data
		{
			Action = Prev,
			AllowKMInput = false
		});
		// Subscribed in Start rather than OnEnable, so the removal lives in OnDestroy.
		Fentera.InputManager.OnInputDeviceClassChanged += OnControlSchemeChanged;
		UpdateControlSet(Fentera.InputManager.ActiveDeviceClass);
	}

	private void OnDestroy()
	{
		Fentera.InputManager.OnInputDeviceClassChanged -= OnControlSchemeChanged;
	}

	private void OnInputButton(InputButton a_inputButton)
	{
		if (!IsVisible)
		{
			return;
		}
		DeckBuilderFilterBarControlSet controlSet = ControlSet as DeckBuilderFilterBarControlSet;
		if ((bool)controlSet)
		{
			NavBarButton leftButton = controlSet.LeftButton;
			if (leftButton.CanPress(a_inputButton))
			{
				leftButton.OnSelected(null);
			}
			NavBarButton rightButton = controlSet.RightButton;
			if (rightButton.CanPress(a_inputButton))
			{
				rightButton.OnSelected(null);
			}
		}
	}

	public void Init(IEnumerable<DeckBuilderFilter> a_filters)
	{
		for (int i = m_buttons.Count - 1; i >= 0; i--)
		{
			// DestroyImmediate removes the old objects at once, so the Reposition below no longer
			// lays them out; Destroy would leave them until the end of the frame.
			UnityEngine.Object.DestroyImmediate(m_buttons[i].gameObject);
		}
		m_buttons.Clear();
		for (int i = m_dividers.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object.DestroyImmediate(m_dividers[i]);
		}
		m_dividers.Clear();
		m_grid.Reposition();
		// Resetting to -1 makes the next SetActiveIndex call with any real index fire
		// OnFilterSelected.
		m_activeIndex = -1;
		int buttonCount = 0;
		int dividerCount = 0;
		foreach (DeckBuilderFilter filter in a_filters)
		{
			// A divider goes before every button but the first, so n filters give n - 1 dividers.
			if (buttonCount > 0)
			{
				GameObject divider = ObjectUtils.Instantiate(m_dividerPrefab, m_grid.transform, true);
				m_dividers.Add(divider);
				dividerCount++;
			}
			CreateButton(filter, buttonCount);
			buttonCount++;
		}
		if (buttonCount > 0)
		{
			// Cells are shared evenly across buttons, dividers and one spare slot; for example, 3
			// filters with a 600-wide underline give 600 / (3 + 2 + 1) = 100.
			m_grid.cellWidth = (float)m_underline.width / (float)(buttonCount + dividerCount + 1);
			m_grid.Reposition();
			Vector3 position = m_grid.transform.position;
			position.x = m_underline.transform.position.x;
			m_grid.transform.position = position;
			base.Transition.SetAutoShow();
		}
		else
		{
			base.Transition.SetAutoHide(true);
		}
	}

	private void CreateButton(DeckBuilderFilter a_filter, int a_index)
	{
		DeckBuilderFilterButton button = ObjectUtils.Instantiate(m_buttonPrefab, m_grid.transform, true);
		m_selectableGroup.Add(button.Selectable);
		button.Init(a_filter, a_index);
		button.OnSelected += OnButtonSelected;
		button.ShowActive(a_tf: false);
		m_buttons.Add(button);
	}

	public void SetActiveIndex(int a_index)
	{
		// Selecting the already active index does nothing, so OnFilterSelected is not raised
		// again.
		if (a_index != m_activeIndex)
		{
			m_activeIndex = a_index;
			for (int i = 0; i < m_buttons.Count; i++)
			{
				DeckBuilderFilterButton button = m_buttons[i];
				// Button indices come from creation order in Init, so they match list positions.
				button.ShowActive(button.Index == m_activeIndex);
			}
			if (OnFilterSelected != null)
			{
				OnFilterSelected(m_activeIndex);
			}
		}
	}

	private void OnButtonSelected(DeckBuilderFilterButton a_button)
	{
		SetActiveIndex(a_button.Index);
	}

	private void OnControlSchemeChanged(InputDeviceClass a_deviceClass)
	{
		UpdateControlSet(a_deviceClass);
	}

	private void UpdateControlSet(InputDeviceClass a_deviceClass)
	{
		ControlSet.gameObject.SetActive(a_deviceClass == InputDeviceClass.Controller);
		foreach (NavBarControl control in ControlSet.AllControls)
		{
			control.Refresh();
		}
	}

	private void Next(UISelectable a_selectable)
	{
		if (AllowInput)
		{
			int activeIndex = ActiveIndex;
			// From the -1 start state Next moves to the first filter, while Prev does nothing
			// until an index above 0 is active.
			if (activeIndex < m_buttons.Count - 1)
			{
				SetActiveIndex(activeIndex + 1);
			}
		}
	}

	private void Prev(UISelectable a_selectable)
	{
		if (AllowInput)
		{
			int activeIndex = ActiveIndex;
			if (activeIndex > 0)
			{
				SetActiveIndex(activeIndex - 1);
			}
		}
	}

	public void UpdateFilterAppearance(Func<DeckBuilderFilter, bool> a_condition)
	{
		for (int i = 0; i < m_buttons.Count; i++)
		{
			DeckBuilderFilterButton button = m_buttons[i];
			// A true result greys the button's label with the empty colour.
			button.Empty = a_condition(button.Filter);
		}
	}
}
