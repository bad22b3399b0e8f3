// Stand-in for NGUI's TweenPosition (UI toolkit, 2.x-era API): moves localPosition from -> to while enabled.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localPosition = from + (to - from) * t;
    }
}
