// Stand-in for the Unity engine's Gizmos: editor drawing keeps its colour and matrix and draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static Matrix4x4 matrix { get; set; }

        public static void DrawLine(Vector3 a_from, Vector3 a_to)
        {
        }

        public static void DrawWireCube(Vector3 a_center, Vector3 a_size)
        {
        }
    }
}
