using Steamworks;
using UnityEngine;

/// <summary>
/// The game's side of Steam: it opens pages in the Steam overlay.
/// </summary>
public class SteamManager : MonoBehaviour
{
    public static SteamManager m_instance;

    public void ShowURLInOverlay(string a_url)
    {
        SteamFriends.ActivateGameOverlayToWebPage(a_url);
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
