using UnityEngine;

/// <summary>
/// A navigation bar whose elements can be highlighted by their tag.
/// </summary>
public class SelectionNavBar : MonoBehaviour
{
    public void ToggleNavBarEffect(NavBarControl.NavElementTag a_tag, bool a_show)
    {
        foreach (NavBarControl control in GetComponentsInChildren<NavBarControl>(true))
        {
            if (control.Tag == a_tag)
            {
                control.ShowEffect(a_show);
            }
        }
    }
}
