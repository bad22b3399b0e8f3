// Stand-in for NGUI's NGUITools (UI toolkit, 2.x-era API): AddWidgetCollider fits a BoxCollider around an object's widgets.
using UnityEngine;

/// <summary>
/// Fits the box around all child widget corners in the object's local space, with zero depth.
/// </summary>
public static class NGUITools
{
    public static void AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
        {
            Vector2 s = w.relativeSize;
            for (int i = 0; i < 4; i++)
            {
                Vector3 c = new Vector3(((i & 1) - 0.5f) * s.x, ((i >> 1) - 0.5f) * s.y, 0f);
                Vector3 p = go.transform.InverseTransformPoint(w.transform.TransformPoint(c));
                x0 = System.Math.Min(x0, p.x); x1 = System.Math.Max(x1, p.x);
                y0 = System.Math.Min(y0, p.y); y1 = System.Math.Max(y1, p.y);
            }
        }
        if (x0 > x1) { x0 = y0 = -0.5f; x1 = y1 = 0.5f; }
        box.center = new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, 0f);
        box.size = new Vector3(x1 - x0, y1 - y0, 0f);
    }
}
