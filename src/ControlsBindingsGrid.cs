/*
 * Builds one bind element for each action in either the combat or the UI action set of the
 * singleton input manager, places the elements in a UI grid and wires controller navigation. Each
 * element's binding fields join the grid's selectable group, the first field of the first element
 * becomes the group default, elements link up and down to their neighbours, and an optional group
 * above links both ways to this one. Binding on any element resets every element's invalid flag
 * and reassigns each element's action.
 */
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;

public class ControlsBindingsGrid : MonoBehaviour 
{
    public enum BindingCategory 
    {
        Combat, 
        UI
    }

    [SerializeField]
    private BindingCategory m_category;

    [SerializeField]
    private UIGrid m_grid;

    [SerializeField]
    private ControlBindElement m_bindElementPrefab;

    private List<ControlBindElement> m_bindElements = new List<ControlBindElement>();
  
    public List<ControlBindElement> BindElements { get { return m_bindElements; } }

    public UISelectableGroup SelectableGroup
    {
        get
        {
            return m_grid.GetComponent<UISelectableGroup>();
        }
    }

    public void Init(UISelectableGroup a_selectOnUp)
    {
        UISelectableGroup selectableGroup = SelectableGroup;

        List<PlayerAction> actions = GetPlayerActions(m_category);

        if (actions != null)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                ControlBindElement bindElem = ObjectUtils.Instantiate<ControlBindElement>(m_bindElementPrefab, m_grid.transform, true);
                bindElem.gameObject.name = i.ToString();
                bindElem.PlayerAction = actions[i];
                bindElem.OnBind += DuplicateCheck;

                for (int j = 0; j < bindElem.BindingFields.Length; j++)
                {
                    selectableGroup.Add(bindElem.BindingFields[j].Selectable);
                }

                // Only the first element sets the default, because later ones find it already set;
                // each element must have at least one binding field.
                if(selectableGroup.DefaultSelectable == null)
                {
                    selectableGroup.DefaultSelectable = bindElem.BindingFields[0].Selectable;
                }

                // Example: with three actions, element 0 links down to 1, element 1 links up to 0
                // and down to 2, and element 2 links up to 1.
                if(m_bindElements.Count > 0)
                {
                    ControlBindElement previousElem = m_bindElements[m_bindElements.Count - 1];
                    previousElem.SelectOnDown = bindElem;
                    bindElem.SelectOnUp = previousElem;
                }

                m_bindElements.Add(bindElem);
            }
        }

        // The link is made in both directions, so navigation moves between this group and the one
        // passed in.
        if(a_selectOnUp != null)
        {
            selectableGroup.selectOnUp = a_selectOnUp;
            a_selectOnUp.selectOnDown = selectableGroup;
        }

        DuplicateCheck();
        m_grid.Reposition();
    }

    private List<PlayerAction> GetPlayerActions(BindingCategory a_category)
    {
        switch (a_category)
        {
            case BindingCategory.Combat:
                return Fentera.InputManager.Instance.CombatActionSet.Actions.ToList();

            case BindingCategory.UI:
                return Fentera.InputManager.Instance.UIActionSet.Actions.ToList();
        }

        // Reached only for a value outside the enum; Init then builds no elements.
        return null;
    }

    public void Refresh()
    {
        for (int i = 0; i < m_bindElements.Count; i++)
        {
            // Assigns each element's current action back to it, which runs the PlayerAction setter
            // again with the same value.
            m_bindElements[i].PlayerAction = m_bindElements[i].PlayerAction;
        }
    }

    /// <summary>
    /// Runs at the end of Init and on every element's bind event.
    /// </summary>
    private void DuplicateCheck()
    {
        foreach (ControlBindElement elem in m_bindElements)
        {
            elem.Invalid = false;
        }

        Refresh();
    }
}
