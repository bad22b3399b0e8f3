// Stand-in for UnityEngine.Time (Unity 4 engine API): simulated time, advanced 1/30 s a frame by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;
        public static float time => (float)now;
        public static float deltaTime => (float)(1.0 / 30 * timeScale);
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; internal set; }
    }
}
