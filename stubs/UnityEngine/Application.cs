// Stand-in for the Unity engine's Application: the game is always playing.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }
    }
}
