// Stand-in for the Unity engine's legacy Animation: keeps whether it was played; nothing moves.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }
}
