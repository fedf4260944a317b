// Stand-in for the Unity engine's immediate-mode GUI (it can't run here), with only the members
// that the game's scripts call. Each OnGUI pass keeps what was drawn (label and button texts,
// texture names in brackets) for the host to print; a button returns true once after the host
// clicked its caption or its texture's name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public class GUILayoutOption
    {
    }

    /// <summary>The pixel inset is measured from the screen centre.</summary>
    public class GUITexture : Component
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            float left = Screen.width / 2 + pixelInset.x, bottom = Screen.height / 2 + pixelInset.y;
            return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width
                && screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin;
        public static readonly List<string> drawn = new List<string>();
        public static string clicked;

        public static void Label(Rect position, string text) { drawn.Add(text); }
        public static void Box(Rect position, Texture image) { drawn.Add("(" + image.name + ")"); }
        public static bool Button(Rect position, Texture image) { return Pressed(image.name); }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }

        internal static bool Pressed(string caption)
        {
            drawn.Add("[" + caption + "]");
            if (clicked != caption)
                return false;
            clicked = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.drawn.Add(text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.drawn.Add("(" + image.name + ")"); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
    }
}
