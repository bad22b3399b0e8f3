// Stand-in for UnityEngine.Debug (Unity 4 engine API): Log to standard output, warnings and errors to standard error.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => System.Console.Out.WriteLine(message);
        public static void LogWarning(object message) => System.Console.Error.WriteLine(message);
        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }
}
