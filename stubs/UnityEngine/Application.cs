// Stand-in for UnityEngine.Application, RuntimePlatform, ThreadPriority, Screen, SleepTimeout, Handheld, FullScreenMovieControlMode,
// FullScreenMovieScalingMode, Resources (Unity 4 engine API): levels load over a few frames from Engine's registered scenes.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum ThreadPriority { Low, Normal }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string loadedLevelName { get; internal set; } = "";

        // Loads over a few frames (Engine.Frame); each call queues a load of its own, as Unity's do.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.loads.Add((levelName, op));
            return op;
        }
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public enum FullScreenMovieControlMode { CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { AspectFill }

    public static class Handheld
    {
        // Nothing is shown: the movie is logged and over at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Movie: " + path);
            return true;
        }
    }

    public static class Resources
    {
        // Loaded objects of that type: scene objects, prefabs and their components, and textures (the only assets tracked).
        public static Object[] FindObjectsOfTypeAll(Type type)
            => Engine.objects.Where(g => !g.destroyed).SelectMany(g => g.components.Prepend<Object>(g)).Concat(Engine.textures)
                .Where(type.IsInstanceOfType).ToArray();
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
    }
}
