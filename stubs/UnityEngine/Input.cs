// Stand-in for UnityEngine.Input and KeyCode (Unity 4 engine API): a key pressed by the host (Engine.PressKey)
// reads as down, held and released during the next frame.
namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
    }
}
