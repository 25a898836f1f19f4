// Stand-in for the engine's Time: a fixed step of 0.02 s a frame; frames do not sleep.

namespace UnityEngine
{
    public static class Time
    {
        internal const float c_DeltaTime = 0.02f;
        internal static int s_FrameCount;
        internal static int s_FramesDone;
        // Game-time comparisons allow this much so that 0.1 s after 0.02 s is due at 0.12 s.
        internal const float c_Epsilon = 0.0001f;

        public static float deltaTime
        {
            get { return c_DeltaTime; }
        }

        public static float time
        {
            get { return (float)(s_FramesDone * (double)c_DeltaTime); }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }
    }
}
