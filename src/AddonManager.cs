using UnityEngine;

/// <summary>
/// The add-ons the player has, given to the profile when they are new to it.
/// </summary>
public class AddonManager : MonoBehaviour
{
    private static AddonManager m_instance;
    public static AddonManager Instance { get { return m_instance; } }

    [SerializeField]
    private System.Collections.Generic.List<string> m_addons = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Records each add-on the profile has not had yet.
    /// </summary>
    public void ApplyNewAddons()
    {
        System.Collections.Generic.List<string> applied = ProfileManager.Instance.Profile.Addons;
        foreach (string addon in m_addons)
        {
            if (!applied.Contains(addon))
            {
                applied.Add(addon);
                Debug.Log("Add-on applied: " + addon);
            }
        }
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
