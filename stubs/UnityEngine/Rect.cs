// Stand-in for the Unity engine's Rect: a position and a size.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float a_x, float a_y, float a_width, float a_height)
        {
            x = a_x;
            y = a_y;
            width = a_width;
            height = a_height;
        }
    }
}
