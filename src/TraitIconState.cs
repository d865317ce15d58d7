/*
 * One visual state of a trait icon. It has a root object toggled by Show and Hide, an optional
 * highlight object, and extra colour targets that the owning icon recolours while this state is
 * current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TraitIconState : MonoBehaviour
{
    [SerializeField]
    private GameObject m_gameObject;
    [SerializeField]
    private GameObject m_highlight;
    [SerializeField]
    private UIButtonColor[] m_spriteColours;

    public IEnumerable<UIButtonColor> SpriteColours
    {
        get
        {
            for (int i = 0; i < m_spriteColours.Length; i++)
            {
                yield return m_spriteColours[i];
            }
        }
    }

    public void Show()
    {
        m_gameObject.SetActive(true);
    }

    public void Hide()
    {
        // The highlight is switched off as well, so a state shown later does not reappear
        // highlighted.
        Highlight(false);
        m_gameObject.SetActive(false);
    }

    public void Highlight(bool a_on)
    {
        if (m_highlight != null)
        {
            m_highlight.SetActive(a_on);
        }
    }
}
