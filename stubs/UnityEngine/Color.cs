// Stand-in for the Unity engine's Color: red, green, blue and alpha from 0 to 1.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float a_r, float a_g, float a_b, float a_a)
        {
            r = a_r;
            g = a_g;
            b = a_b;
            a = a_a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static Color green
        {
            get { return new Color(0f, 1f, 0f, 1f); }
        }

        public static Color yellow
        {
            get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); }
        }

        public static Color cyan
        {
            get { return new Color(0f, 1f, 1f, 1f); }
        }

        public static Color Lerp(Color a_from, Color a_to, float a_t)
        {
            a_t = Mathf.Clamp01(a_t);
            return new Color(a_from.r + (a_to.r - a_from.r) * a_t, a_from.g + (a_to.g - a_from.g) * a_t, a_from.b + (a_to.b - a_from.b) * a_t, a_from.a + (a_to.a - a_from.a) * a_t);
        }
    }
}
