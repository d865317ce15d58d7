using UnityEngine;

/// <summary>
/// A text field on a label, pressed through the UISelectable on its object: a press starts an edit of
/// its value, the next press submits it, and backing out cancels it.
/// </summary>
public class LabelInput : MonoBehaviour
{
    public delegate void LabelInputDelegate(LabelInput a_labelInput);

    public event LabelInputDelegate OnSubmit;
    public event LabelInputDelegate OnCancel;

    [SerializeField]
    private UILabel m_label;

    private bool m_editing;

    public string value
    {
        get { return m_label.text; }
        set { m_label.text = value; }
    }

    private void Awake()
    {
        UISelectable selectable = GetComponent<UISelectable>();
        selectable.SelectAction = a_selectable => OnSelect();
        selectable.OnNavigateEvent += OnNavigate;
    }

    private void OnSelect()
    {
        m_editing = !m_editing;
        if (!m_editing && OnSubmit != null)
        {
            OnSubmit(this);
        }
    }

    private void OnNavigate(InputButton a_button)
    {
        if (a_button == InputButton.Back && m_editing)
        {
            m_editing = false;
            if (OnCancel != null)
            {
                OnCancel(this);
            }
        }
    }
}
