// Stand-in for UnityEngine.Input and KeyCode (Unity 4 engine API): a key pressed by the host (Engine.PressKey)
// reads as released during the next frame.
namespace UnityEngine
{
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
    }
}
