using UnityEngine;

/// <summary>
/// A template part that shows a text of the card in its label.
/// </summary>
public abstract class LabelCardTemplateComponent : CardTemplateComponent
{
    [SerializeField]
    private UILabel m_label;

    protected abstract IStringLibraryReader GetText(Card a_card);

    public override void SetCard(Card a_card)
    {
        UpdateText(a_card);
    }

    protected void UpdateText(Card a_card)
    {
        UIUtils.SetLabelText(m_label, GetText(a_card));
    }
}
