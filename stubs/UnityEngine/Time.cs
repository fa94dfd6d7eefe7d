// Stand-in for the Unity engine: Time. Each host frame is Host.Step unscaled seconds;
// deltaTime and time are scaled by timeScale.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        static float delta = 0.05f;
        static float scale = 1f;

        public static float deltaTime { get { return delta; } }
        public static float time { get { return (float)now; } }
        /// <summary>The frame's real length (Host.Step), not affected by timeScale.</summary>
        public static float unscaledDeltaTime { get { return Host.Step; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void BeginFrame(float step)
        {
            delta = step * scale;
            now += delta;
        }

        internal static void ResetClock()
        {
            now = 0;
            scale = 1f;
            delta = Host.Step;
        }
    }
}
