// Stand-in for the engine's Input: touches, mouse button and keys that the player feeds through Host
// (Tap, Touch, Key); a press lasts one frame and its release the next.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        /// <summary>
        /// The stub's KeyCode holds only None and Escape, unlike the engine's full key list, so any
        /// other key name fails to parse.
        /// </summary>
        Escape = 27
    }

    public static class Input
    {
        private static readonly List<Touch> s_Touches = new List<Touch>();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static bool s_MouseDown;
        private static bool s_MouseUp;
        private static Vector3 s_MousePosition = Vector3.zero;

        public static Touch[] touches
        {
            get { return s_Touches.ToArray(); }
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can report here; Unity also reports buttons 1 and 2.
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Parse(name));
        }

        private static KeyCode Parse(string name)
        {
            KeyCode code;
            // An unknown name gives KeyCode.None, so GetKeyDown(string) returns false in this
            // stub, whereas Unity throws an ArgumentException for a key name it does not know.
            return Enum.TryParse(name.Replace(" ", ""), true, out code) ? code : KeyCode.None;
        }

        public static DeviceOrientation deviceOrientation
        {
            get
            {
                return Screen.orientation == ScreenOrientation.LandscapeLeft ? DeviceOrientation.LandscapeLeft
                    : Screen.orientation == ScreenOrientation.LandscapeRight ? DeviceOrientation.LandscapeRight
                    : DeviceOrientation.Portrait;
            }
        }

        internal static void BeginTouch(Vector2 at)
        {
            s_Touches.Clear();
            s_Touches.Add(new Touch { position = at, phase = TouchPhase.Began });
            s_MousePosition = new Vector3(at.x, at.y, 0f);
            s_MouseDown = true;
        }

        internal static void EndTouch()
        {
            for (int i = 0; i < s_Touches.Count; i++)
            {
                Touch t = s_Touches[i];
                t.phase = TouchPhase.Ended;
                s_Touches[i] = t;
            }
            s_MouseUp = true;
        }

        internal static void PressKey(KeyCode key)
        {
            s_Held.Add(key);
            s_Down.Add(key);
        }

        internal static void ReleaseKey(KeyCode key)
        {
            s_Held.Remove(key);
            s_Up.Add(key);
        }

        // Step 7 of the frame: down/up last one frame, an ended touch vanishes, a began one holds still.
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < s_Touches.Count; i++)
            {
                Touch t = s_Touches[i];
                t.phase = TouchPhase.Stationary;
                s_Touches[i] = t;
            }
        }
    }
}
