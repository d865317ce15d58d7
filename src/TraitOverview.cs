/*
 * Shows a trait's title, description and icon for a card. Awake creates the icon under the pivot.
 * Set refreshes the card's trait fields, fills both labels from the trait's string library, and
 * sets the icon without a resource so its state follows the trait type.
 */
using UnityEngine;

public class TraitOverview : MonoBehaviour
{
    [SerializeField]
    private UILabel m_title;
    [SerializeField]
    private UILabel m_description;
    [SerializeField]
    private TraitIcon m_traitIconPrefab;
    [SerializeField]
    private Transform m_traitIconPivot;

    private TraitIcon m_traitIcon;

    private void Awake()
    {
        m_traitIcon = ObjectUtils.Instantiate<TraitIcon>(m_traitIconPrefab, m_traitIconPivot, true);
    }

    public void Set(Card a_card, Trait a_trait)
    {
        a_card.UpdateTraitBBFields();

        UIUtils.SetLabelText(m_title, a_trait.Title, a_trait.StringLibrary);
        UIUtils.SetLabelText(m_description, a_trait.Description, a_trait.StringLibrary);

        m_traitIcon.Set(a_trait, null);
    }
}
