// Part of the engine stand-in (not the engine's API): the player's side of the engine. It registers scenes
// and prefabs, runs frames, feeds input and collects every printed line.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static partial class Host
    {
        private static readonly object s_OutputLock = new object();
        private static string s_ProjectRoot;
        private static volatile bool s_Online = true;

        // Every printed line goes here (Debug.Log, OpenURL, scene changes, exceptions, ...).
        public static Action<string> Output = Console.WriteLine;

        // The folder that holds Assembly-CSharp.csproj, found by walking up from the program or current folder.
        public static string ProjectRoot
        {
            get
            {
                if (s_ProjectRoot == null)
                {
                    s_ProjectRoot = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory()) ?? Directory.GetCurrentDirectory();
                }
                return s_ProjectRoot;
            }
        }

        private static string FindRoot(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj")))
                {
                    return d.FullName;
                }
            }
            return null;
        }

        public static bool Online
        {
            get { return s_Online; }
            set { s_Online = value; }
        }

        public static bool QuitRequested { get; internal set; }

        public static void Print(string line)
        {
            lock (s_OutputLock)
            {
                Output(line);
            }
        }

        internal static void PrintException(Exception e)
        {
            Print("Exception: " + e.GetType().Name + ": " + e.Message.Replace("\r", " ").Replace("\n", " "));
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            Scene.Register(name, buildIndex, build);
        }

        // Builds a scene at once (no frame runs); nameOrIndex is a scene name or a build index.
        public static void LoadFirstScene(string nameOrIndex)
        {
            Scene.LoadNow(nameOrIndex);
        }

        // Takes the object (and its children) out of the scene: Resources.Load(path) gives it, Instantiate copies it.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Scene.TakeOutOfScene(prefab);
            Resources.s_Prefabs[path] = prefab;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                RunFrame();
            }
        }

        // Runs frames while real time passes, so game time follows the clock.
        public static void Wait(double seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.c_DeltaTime));
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
                double due = (i + 1) * Time.c_DeltaTime * 1000.0;
                double left = due - clock.Elapsed.TotalMilliseconds;
                if (left > 0)
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(left));
                }
            }
        }

        private static void RunFrame()
        {
            Time.s_FrameCount++;
            WWW.Internal_WaitPending();
            Scene.StartNew();
            Scene.SendToStarted("Update");
            Coroutine.ResumeAll(false);
            Scene.RunInvokes();
            GUI.Internal_BeginFrame();
            Scene.SendToStarted("OnGUI");
            GUI.Internal_EndFrame();
            Coroutine.ResumeAll(true);
            Scene.ProcessDestroyQueue();
            Scene.LoadPending();
            Input.EndFrame();
            Time.s_FramesDone++;
        }

        // Taps an active object by name: a GUITexture at the centre of its screen rect, a collider at the
        // screen centre (Physics.Raycast then hits it). Runs the press frame and the release frame.
        public static bool Tap(string objectName)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                return false;
            }
            GUITexture gt = target.GetComponent<GUITexture>();
            Collider col = target.GetComponent<Collider>();
            Vector2 at;
            if (gt != null)
            {
                Rect r = gt.Internal_ScreenRect();
                at = new Vector2(r.x + r.width / 2f, r.y + r.height / 2f);
            }
            else if (col != null)
            {
                at = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Physics.s_TapTarget = col;
            }
            else
            {
                return false;
            }
            Press(at);
            return true;
        }

        // A touch (and mouse click) at screen position x, y: pressed for one frame, released the next.
        public static void Touch(float x, float y)
        {
            Press(new Vector2(x, y));
        }

        private static void Press(Vector2 at)
        {
            Input.BeginTouch(at);
            RunFrame();
            Input.EndTouch();
            RunFrame();
            Physics.s_TapTarget = null;
        }

        // Presses a key by its KeyCode name (case-insensitive): down for one frame, up the next.
        public static void Key(string name)
        {
            KeyCode code = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
            Input.PressKey(code);
            RunFrame();
            Input.ReleaseKey(code);
            RunFrame();
        }

        public static void Pause(bool paused)
        {
            Scene.Broadcast("OnApplicationPause", paused);
        }
    }
}
