// Stand-in for NGUI's UIButton (UI toolkit, 2.x-era API): enabling turns its collider on/off and tints its widget.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public Color defaultColor = new Color(1f, 1f, 1f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    [SerializeField] bool mEnabled = true;

    public bool isEnabled
    {
        get { return mEnabled; }
        set
        {
            mEnabled = value;
            Collider c = collider;
            if (c != null) c.enabled = value;
            UpdateColor(value, false);
        }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = shouldBeEnabled ? defaultColor : disabledColor;
    }
}
