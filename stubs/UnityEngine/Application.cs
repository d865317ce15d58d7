// Stand-in for the Unity engine's Application: the game is always playing, and its saves go to the
// folder that GAME_DATA_PATH names, by default "persistent" under the working directory. No browser is
// opened: the address asked for is logged.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "persistent") : path;
            }
        }

        public static void OpenURL(string a_url)
        {
            Debug.Log("Application opens " + a_url);
        }
    }
}
