using UnityEngine;

/// <summary>
/// Holds the language the game's texts are shown in, by its code ("en", "ja", "zh", ...).
/// </summary>
public class LanguageManager : MonoBehaviour
{
    private static LanguageManager m_instance;
    public static LanguageManager Instance { get { return m_instance; } }

    [SerializeField]
    private string m_currentLanguage = "en";

    public string CurrentLanguage
    {
        get { return m_currentLanguage; }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
