// Stand-in for FingerGestures (touch input plug-in, 2.x-era static-event API): the host raises the gestures at screen points
// (pixels, origin bottom-left). An event is held back when GlobalTouchFilter refuses its point or the component is disabled.
using UnityEngine;

/// <summary>
/// Finger index is always 0, and held-down times are fixed at 0.1 s for a tap and 0.5 s for a drag,
/// where the real plug-in reports the touch's own index and duration.
/// </summary>
public class FingerGestures : MonoBehaviour
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
    public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
    public delegate void DragEndEventHandler(Vector2 fingerPos);
    public delegate void TapEventHandler(Vector2 fingerPos);
    public delegate bool GlobalTouchFilterDelegate(int fingerIndex, Vector2 position);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerMoveEventHandler OnFingerMove;
    public static event DragBeginEventHandler OnDragBegin;
    public static event DragMoveEventHandler OnDragMove;
    public static event DragEndEventHandler OnDragEnd;
    public static event TapEventHandler OnTap;
    public static GlobalTouchFilterDelegate GlobalTouchFilter;

    static FingerGestures instance;

    protected void Awake()
    {
        instance = this;
    }

    static bool Allowed(Vector2 pos)
    {
        if (instance != null && !instance.enabled) return false;
        return GlobalTouchFilter == null || GlobalTouchFilter(0, pos);
    }

    // Host: a tap (finger down, finger up, tap).
    public static void Tap(Vector2 pos)
    {
        FireFingerDown(0, pos);
        FireFingerUp(0, pos, 0.1f);
        FireTap(pos);
    }

    // Host: a drag from -> to in a few moves (finger down, drag begin, moves, drag end, finger up).
    public static void Drag(Vector2 from, Vector2 to)
    {
        const int steps = 5;
        FireFingerDown(0, from);
        FireDragBegin(from, from);
        Vector2 last = from;
        for (int i = 1; i <= steps; i++)
        {
            Vector2 p = from + (to - from) * ((float)i / steps);
            FireFingerMove(0, p);
            FireDragMove(p, p - last);
            last = p;
        }
        FireDragEnd(to);
        FireFingerUp(0, to, 0.5f);
    }

    static void FireFingerDown(int fingerIndex, Vector2 fingerPos) { if (OnFingerDown != null && Allowed(fingerPos)) OnFingerDown(fingerIndex, fingerPos); }
    static void FireFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) { if (OnFingerUp != null && Allowed(fingerPos)) OnFingerUp(fingerIndex, fingerPos, timeHeldDown); }
    static void FireFingerMove(int fingerIndex, Vector2 fingerPos) { if (OnFingerMove != null && Allowed(fingerPos)) OnFingerMove(fingerIndex, fingerPos); }
    static void FireDragBegin(Vector2 fingerPos, Vector2 startPos) { if (OnDragBegin != null && Allowed(fingerPos)) OnDragBegin(fingerPos, startPos); }
    static void FireDragMove(Vector2 fingerPos, Vector2 delta) { if (OnDragMove != null && Allowed(fingerPos)) OnDragMove(fingerPos, delta); }
    static void FireDragEnd(Vector2 fingerPos) { if (OnDragEnd != null && Allowed(fingerPos)) OnDragEnd(fingerPos); }
    static void FireTap(Vector2 fingerPos) { if (OnTap != null && Allowed(fingerPos)) OnTap(fingerPos); }
}
