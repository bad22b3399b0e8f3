// Stand-in for NGUI's UIWidget (UI toolkit, 2.x-era API): the base of sprites, labels and textures: colour, size, change marks.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);

    // Size in the widget's local units (its transform's scale gives the pixels).
    public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

    public virtual void MarkAsChanged() { }

    public virtual void MakePixelPerfect() { }
}
