// Stand-in for the engine's Application: scene loading at the end of the frame, paths from settings
// (UNITY_PERSISTENT_DATA_PATH, UNITY_PLATFORM), OpenURL and Quit that print, and CaptureScreenshot.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string s_PersistentDataPath;

        public static void LoadLevel(string name)
        {
            Scene.RequestLoad(name);
        }

        public static void LoadLevel(int index)
        {
            Scene.RequestLoad(index);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Scene.RequestLoad(name);
            return new AsyncOperation();
        }

        public static string loadedLevelName
        {
            get { return Scene.CurrentName; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                RuntimePlatform p;
                return !string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out p) ? p : RuntimePlatform.Android;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Host.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string value = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(value))
                    {
                        value = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                    }
                    s_PersistentDataPath = Path.GetFullPath(value);
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        public static string dataPath
        {
            get { return Path.Combine(Host.ProjectRoot, "002_Vuforia"); }
        }

        // A file:// URL as on the phone; the editor gives the plain folder path.
        public static string streamingAssetsPath
        {
            get
            {
                string folder = Path.Combine(Host.ProjectRoot, "002_Vuforia", "StreamingAssets");
                return platform == RuntimePlatform.WindowsEditor ? folder : "file://" + folder;
            }
        }

        public static void OpenURL(string url)
        {
            Host.Print("OpenURL " + url);
        }

        public static void Quit()
        {
            Host.Print("Quit");
            Host.QuitRequested = true;
        }

        // Writes a blank picture of the screen's size as a PNG under the persistent folder.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Texture2D shot = new Texture2D(Screen.width, Screen.height);
            File.WriteAllBytes(path, shot.EncodeToPNG());
        }
    }
}
