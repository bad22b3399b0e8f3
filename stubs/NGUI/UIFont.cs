// Stand-in for NGUI's UIFont (UI toolkit, 2.x-era API, with the game's wrapped-size helper): plain text measuring.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None, Uncolored, Colored }

    // Each character is half a line high wide; sizes are in lines (NGUI's relative size, times the label's scale gives pixels).
    const float CharWidth = 0.5f;

    public Vector2 CalculatePrintedWrappedSize(string text, bool encoding, SymbolStyle symbolStyle, float lineWidth)
    {
        return Measure(text, lineWidth);
    }

    // Width of the longest line and the line count; lines longer than lineWidth (> 0) wrap.
    public static Vector2 Measure(string text, float lineWidth)
    {
        float w = 0f, lines = 0f;
        foreach (string line in (text ?? "").Split('\n'))
        {
            float lw = line.Length * CharWidth;
            int rows = lineWidth > 0f ? System.Math.Max(1, (int)System.Math.Ceiling(lw / lineWidth)) : 1;
            lines += rows;
            w = System.Math.Max(w, rows > 1 ? lineWidth : lw);
        }
        return new Vector2(w, lines);
    }
}
