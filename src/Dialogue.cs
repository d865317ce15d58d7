using System;
using UnityEngine;

/// <summary>
/// A menu of options shown over the others from a prefab, and destroyed once it has closed. An
/// option closes the dialogue unless an action is set for it.
/// </summary>
public class Dialogue : Menu
{
    [SerializeField]
    private UISelectable[] m_options = new UISelectable[0];

    public static Dialogue Show(Dialogue a_prefab)
    {
        Dialogue dialogue = ObjectUtils.Instantiate(a_prefab, MenuManager.Instance.DialogueRoot);
        MenuManager.Instance.Push(dialogue);
        return dialogue;
    }

    public static bool IsOpen(Dialogue a_dialogue)
    {
        return a_dialogue != null;
    }

    public void SetOptionAction(int a_index, Action a_action)
    {
        m_options[a_index].SelectAction = a_selectable => a_action();
    }

    public void SetOptionEnabled(int a_index, bool a_enabled)
    {
        m_options[a_index].IsEnabled = a_enabled;
    }

    public void Close()
    {
        MenuManager.Instance.Remove(this);
    }

    private void Awake()
    {
        foreach (UISelectable option in m_options)
        {
            option.SelectAction = a_selectable => Close();
        }
        OnTransitionsComplete += OnClosed;
    }

    private void OnClosed(Menu a_menu, bool a_showing)
    {
        if (!a_showing)
        {
            Destroy(gameObject);
        }
    }
}
