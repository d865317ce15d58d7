using UnityEngine;

/// <summary>
/// An element of a navigation bar, known by its tag, with an effect that highlights it.
/// </summary>
public class NavBarControl : MonoBehaviour
{
    public enum NavElementTag
    {
        None
    }

    [SerializeField]
    private NavElementTag m_tag = NavElementTag.None;
    [SerializeField]
    private GameObject m_effect;

    public NavElementTag Tag
    {
        get { return m_tag; }
    }

    /// <summary>
    /// Shows the effect as the profile keeps it under the tag's name.
    /// </summary>
    public void Refresh()
    {
        if (ProfileManager.Instance != null && ProfileManager.Instance.Profile != null)
        {
            ShowEffect(ProfileManager.Instance.Profile.KeyData.GetInt(m_tag.ToString(), 0) == 1);
        }
    }

    public void ShowEffect(bool a_show)
    {
        if (m_effect != null)
        {
            m_effect.SetActive(a_show);
        }
    }
}
