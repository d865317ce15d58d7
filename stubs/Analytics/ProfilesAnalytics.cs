// Stand-in for the analytics endpoint behind the game's Fentera.Profiles.Analytics: there is no
// server, so each event the profile posts is written to the log.
using UnityEngine;

namespace Fentera.Profiles
{
    public static class Analytics
    {
        public static void PostPointShopTransaction(string a_cardId)
        {
            Debug.Log("Analytics: point shop transaction for " + a_cardId);
        }
    }
}
