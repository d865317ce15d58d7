using UnityEngine;

/// <summary>
/// The player's hand of stat cards on the table.
/// </summary>
public class StatHand : MonoBehaviour
{
    [SerializeField]
    private CardContainer m_container;

    public CardContainer Container
    {
        get { return m_container; }
    }

    public void ShowHand(bool a_show)
    {
        m_container.gameObject.SetActive(a_show);
    }

    /// <summary>
    /// Puts the hand's cards back in their places.
    /// </summary>
    public void RefreshStatHand()
    {
        m_container.RepositionCards();
    }
}
