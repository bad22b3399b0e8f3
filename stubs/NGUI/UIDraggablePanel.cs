// Stand-in for NGUI's UIDraggablePanel (UI toolkit, 2.x-era API): the panel glides by its momentum (spent within about a second); ResetPosition goes back to the start.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 currentMomentum;
    Vector3 startPosition;

    protected void Awake()
    {
        startPosition = transform.localPosition;
    }

    protected void LateUpdate()
    {
        float m = currentMomentum.sqrMagnitude;
        if (m == 0f) return;
        Vector3 step = m < 1e-4f ? currentMomentum : currentMomentum * System.Math.Min(1f, 10f * Time.deltaTime);
        transform.localPosition += step;
        currentMomentum -= step;
    }

    public void ResetPosition()
    {
        currentMomentum = new Vector3(0f, 0f, 0f);
        transform.localPosition = startPosition;
    }
}
