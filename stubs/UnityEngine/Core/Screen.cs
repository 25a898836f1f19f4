// Stand-in for the engine's Screen: size from UNITY_SCREEN (default 720x1280), orientation and a few
// settings the scripts read or write.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike the engine, the size comes from UNITY_SCREEN as WIDTHxHEIGHT, or else 720x1280, and
    /// is read once. dpi is fixed at 320, and setting orientation swaps neither width nor height.
    /// </summary>
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        LandscapeLeft,
        LandscapeRight
    }

    public static class Screen
    {
        private static int s_Width;
        private static int s_Height;

        private static void ReadSize()
        {
            if (s_Width > 0)
            {
                return;
            }
            string value = Environment.GetEnvironmentVariable("UNITY_SCREEN");
            string[] parts = string.IsNullOrEmpty(value) ? new string[0] : value.ToLowerInvariant().Split('x');
            int w;
            int h;
            if (parts.Length == 2 && int.TryParse(parts[0], out w) && int.TryParse(parts[1], out h) && w > 0 && h > 0)
            {
                s_Width = w;
                s_Height = h;
            }
            else
            {
                s_Width = 720;
                s_Height = 1280;
            }
        }

        public static int width
        {
            get
            {
                ReadSize();
                return s_Width;
            }
        }

        public static int height
        {
            get
            {
                ReadSize();
                return s_Height;
            }
        }

        public static float dpi
        {
            get { return 320f; }
        }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
