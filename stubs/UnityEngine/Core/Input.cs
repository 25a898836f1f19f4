// Stand-in for the engine's Input: touches, mouse button and keys that the player feeds through Host
// (Tap, Touch, Key); a press lasts one frame and its release the next.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        private static readonly List<Touch> s_Touches = new List<Touch>();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static bool s_MouseHeld;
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

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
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

        public static bool GetKey(string name)
        {
            return GetKey(Parse(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Parse(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(Parse(name));
        }

        private static KeyCode Parse(string name)
        {
            KeyCode code;
            return Enum.TryParse(name.Replace(" ", ""), true, out code) ? code : KeyCode.None;
        }

        public static bool anyKey
        {
            get { return s_Held.Count > 0 || s_MouseHeld; }
        }

        public static bool anyKeyDown
        {
            get { return s_Down.Count > 0 || s_MouseDown; }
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
            s_Touches.Add(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began, tapCount = 1 });
            s_MousePosition = new Vector3(at.x, at.y, 0f);
            s_MouseHeld = true;
            s_MouseDown = true;
        }

        internal static void EndTouch()
        {
            for (int i = 0; i < s_Touches.Count; i++)
            {
                Touch t = s_Touches[i];
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
            s_MouseHeld = false;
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
