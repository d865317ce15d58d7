/*
 * Holds the filter bar's left and right nav buttons and lists both in AllControls so the bar can
 * refresh them together.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckBuilderFilterBarControlSet : NavBarControlSet
{
	[SerializeField]
	private NavBarButton m_leftButton;

	[SerializeField]
	private NavBarButton m_rightButton;

	public NavBarButton LeftButton => m_leftButton;

	public NavBarButton RightButton => m_rightButton;

	public override IEnumerable<NavBarControl> AllControls
	{
		get
		{
			yield return m_leftButton;
			yield return m_rightButton;
		}
	}
}
