// Stand-in for the Unity engine's immediate-mode GUI, Screen and keyboard Input. The screen is
// 1920x1080; no keyboard is attached, so no key is ever held. GUI draws nothing but keeps the text of
// the labels drawn in the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        KeypadPlus = 270
    }

    public static class Input
    {
        public static bool GetKey(KeyCode a_key)
        {
            return false;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        private readonly GUIStyleState m_normal = new GUIStyleState();

        public GUIStyleState normal
        {
            get { return m_normal; }
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Stand-in only: the text of every label drawn in this frame's OnGUI, in order.
        /// </summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect a_position, string a_text)
        {
            labels.Add(a_text);
        }

        public static void DrawTexture(Rect a_position, Texture a_image)
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string a_text)
        {
            GUI.labels.Add(a_text);
        }
    }
}
