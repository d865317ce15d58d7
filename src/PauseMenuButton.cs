using System;
using UnityEngine;

/// <summary>
/// A button of the pause menu's pages, pressed through the UISelectable on its object: it moves
/// the pause menu to its state, or calls OverrideOnClick instead when that is set.
/// </summary>
public class PauseMenuButton : MonoBehaviour
{
    [SerializeField]
    private PauseMenuManager.State.StateName m_state;

    public Action<PauseMenuButton> OverrideOnClick;

    private void Awake()
    {
        GetComponent<UISelectable>().SelectAction = a_selectable => OnClick();
    }

    private void OnClick()
    {
        if (OverrideOnClick != null)
        {
            OverrideOnClick(this);
        }
        else
        {
            MenuManager.Instance.PauseMenuManager.SetState(m_state);
        }
    }
}
