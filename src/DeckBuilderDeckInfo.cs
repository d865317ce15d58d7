using UnityEngine;

/// <summary>
/// A panel of the deck builder that tells of the deck built in a mode. Shown for a mode, it is
/// active and refreshed from that mode until hidden.
/// </summary>
public abstract class DeckBuilderDeckInfo : MonoBehaviour
{
    private DeckBuilderMode m_mode;

    public void Show(DeckBuilderMode a_mode)
    {
        m_mode = a_mode;
        gameObject.SetActive(true);
        OnShow(a_mode);
    }

    /// <summary>
    /// Hides it from the mode it was shown for, null if none.
    /// </summary>
    public void Hide()
    {
        DeckBuilderMode mode = m_mode;
        m_mode = null;
        OnHide(mode);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the mode's deck again, while it is shown.
    /// </summary>
    public void Refresh()
    {
        if (m_mode != null)
        {
            OnRefresh(m_mode);
        }
    }

    protected virtual void OnShow(DeckBuilderMode a_mode)
    {
    }

    protected virtual void OnHide(DeckBuilderMode a_mode)
    {
    }

    protected virtual void OnRefresh(DeckBuilderMode a_mode)
    {
    }
}
