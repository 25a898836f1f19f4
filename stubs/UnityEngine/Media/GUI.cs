// Stand-in for the engine's immediate-mode GUI (GUI, GUIUtility, ScaleMode): nothing is painted; each
// OnGUI pass records what it drew, and GUI.Button answers the player's click.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleToFit
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static List<string> s_Current = new List<string>();
        private static List<string> s_LastScreen = new List<string>();
        private static GUISkin s_Skin;
        private static GUISkin s_DefaultSkin;

        // The text (or style name) of the player's click that a GUI.Button has not yet taken.
        internal static string s_PendingClick;
        internal static bool s_ClickTaken;

        public static Matrix4x4 matrix { get; set; }

        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null)
                {
                    if (s_DefaultSkin == null)
                    {
                        s_DefaultSkin = new GUISkin();
                    }
                    s_Skin = s_DefaultSkin;
                }
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        public static void Label(Rect position, string text)
        {
            Label(position, text, skin.label);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("Label: " + text);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record("Box: " + text);
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, skin.button);
        }

        // True once for the player's pending click when it names this button's text, or its style's
        // name when the text is empty.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            string label = string.IsNullOrEmpty(text) && style != null ? style.name : text;
            Record("Button: " + label);
            if (s_PendingClick != null && s_PendingClick == label)
            {
                s_PendingClick = null;
                s_ClickTaken = true;
                return true;
            }
            return false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Record("Texture: " + (image != null ? image.name : ""));
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Record("Window: " + text);
            if (func != null)
            {
                func(id);
            }
            return clientRect;
        }

        // Called by the frame loop before the OnGUI pass.
        internal static void Internal_BeginFrame()
        {
            s_Current = new List<string>();
            s_Skin = null;
        }

        // Called by the frame loop after the OnGUI pass: what was drawn becomes the last screen.
        internal static void Internal_EndFrame()
        {
            s_LastScreen = s_Current;
        }

        internal static IList<string> Internal_LastScreen()
        {
            return s_LastScreen;
        }

        private static void Record(string line)
        {
            s_Current.Add(line.Replace("\r", "").Replace('\n', ' '));
        }
    }

    // Turning and scaling what is drawn: nothing is drawn here.
    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
        }

        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
        }
    }
}
