/*
 * Fills a UITable with TraitIcon instances built from IconData. Each call to CreateIcons replaces
 * the previous set. Subclasses can change how icons are laid out by overriding CreateTraitIcons.
 * GetMatchingIcons then picks out the icons whose trait belongs to a given card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITraitTable : MonoBehaviour
{
    [SerializeField] private TraitIcon m_iconPrefab;
    [SerializeField] private UITable m_table;

    protected List<TraitIcon> m_icons = new List<TraitIcon>();

    public List<TraitIcon> Icons { get { return m_icons; } }

    /// <summary>
    /// Old icons are destroyed immediately, not deferred, so they are gone before Reposition lays
    /// out the table.
    /// </summary>
    public void CreateIcons(IEnumerable<IconData> a_iconData)
    {
        for (int i = m_icons.Count - 1; i >= 0; --i)
            DestroyImmediate(m_icons[i].gameObject);

        m_icons.Clear();

        CreateTraitIcons(a_iconData);

        m_table.Reposition();
    }

    /// <summary>
    /// The default layout puts every icon directly under the table, in input order.
    /// </summary>
    protected virtual void CreateTraitIcons(IEnumerable<IconData> a_iconData)
    {
        foreach (IconData iconData in a_iconData)
        {
            TraitIcon icon = CreateIcon(iconData, m_table.transform);
            m_icons.Add(icon);
        }
    }

    /// <summary>
    /// A null transform falls back to the table, so subclasses may pass their own parent or none.
    /// </summary>
    protected TraitIcon CreateIcon(IconData a_iconData, Transform a_transform = null)
    {
        if (a_transform == null)
            a_transform = m_table.transform;

        TraitIcon icon = ObjectUtils.Instantiate(m_iconPrefab, a_transform);
        icon.Set(a_iconData.Trait, a_iconData.Resource);

        Vector3 scale = icon.transform.localScale;
        // Scales relative to the prefab's scale. A prefab at 1 with ScaleFactor 0.5 gives half
        // size.
        scale *= a_iconData.ScaleFactor;
        icon.transform.localScale = scale;

        return icon;
    }

    /// <summary>
    /// A lazy iterator. It yields nothing for a null card or one the current profile has not seen.
    /// </summary>
    public IEnumerable<TraitIcon> GetMatchingIcons(Card a_card)
    {
        if (a_card != null && Card.IsSeen(a_card, ProfileManager.Instance.Profile))
        {
            for (int i = 0; i < Icons.Count; ++i)
            {
                TraitIcon icon = Icons[i];

                if (Card.CardHasTraitCategory(a_card, icon.Trait))
                    yield return icon;
            }
        }
    }

    /// <summary>
    /// Carries the trait and resource taken from a card trait. ScaleFactor defaults to 1 and can be
    /// changed after construction.
    /// </summary>
    public class IconData
    {
        public Trait Trait;
        public TraitResource Resource;
        public float ScaleFactor = 1f;

        public IconData(Card.CardTrait a_cardTrait)
        {
            Trait = a_cardTrait.Trait;
            Resource = a_cardTrait.Resource;
        }
    }
}
