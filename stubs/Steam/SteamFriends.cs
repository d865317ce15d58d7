// Stand-in for the Steam overlay that the game's SteamManager opens: there is no Steam client, so the
// page it was asked to open is logged.
using UnityEngine;

namespace Steamworks
{
    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string a_url)
        {
            Debug.Log("Steam overlay opens " + a_url);
        }
    }
}
