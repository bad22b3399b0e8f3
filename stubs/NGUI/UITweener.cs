// Stand-in for NGUI's UITweener (UI toolkit, 2.x-era API): runs while enabled, by Time.deltaTime, over duration; Once or Loop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }

    public Style style = Style.Once;
    public float duration = 1f;
    // A finished Once tween sends callWhenFinished (with itself) to eventReceiver.
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor;

    protected void Update()
    {
        factor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (style == Style.Loop && factor > 1f) factor -= (float)System.Math.Floor(factor);
        Sample(factor > 1f ? 1f : factor);
        if (style != Style.Once || factor < 1f) return;
        factor = 1f;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    protected abstract void Sample(float t);
}
