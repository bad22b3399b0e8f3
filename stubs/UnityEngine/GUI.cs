// Stand-in for UnityEngine.GUI, GUILayout, GUILayoutOption (Unity 4 immediate-mode GUI): texts drawn go to Engine.GuiLabels,
// a button returns true once for the text the host pressed (Engine.PressGui).
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) => Engine.Label(text);
        public static bool Button(Rect position, string text) => Engine.Button(text);
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => Engine.Button(text);
    }

    public class GUILayoutOption { }
}
