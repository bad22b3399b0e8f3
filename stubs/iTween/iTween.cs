// Stand-in for iTween (tweening plug-in): a component on the tweened object while its tween runs (linear easing, Time.deltaTime);
// onupdate/oncomplete are sent by SendMessage to their target object (default: the tweened one).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInQuad, easeInOutSine, easeInOutExpo, easeInOutElastic, easeOutBounce }

    enum Kind { Move, Rotate, RotateBy, Scale, Value }

    Kind kind;
    Hashtable args;
    float elapsed, delay, time = 1f, fromValue, toValue;
    bool started, done;
    Vector3 start, end;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new move/rotate/scale tween replaces a running one of its kind (its callbacks are dropped).
        if (kind != Kind.Value)
            foreach (iTween old in target.GetComponents<iTween>())
                if (!old.done && Same(old.kind, kind)) { old.done = true; Destroy(old); }
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.args = new Hashtable(args); // callers reuse their table
        // Only time sets the duration; iTween also accepts a speed key in its place, which is
        // ignored here.
        if (args.Contains("time")) tw.time = Convert.ToSingle(args["time"]);
        if (args.Contains("delay")) tw.delay = Convert.ToSingle(args["delay"]);
    }

    static bool Same(Kind a, Kind b)
    {
        return a == b || (a == Kind.RotateBy && b == Kind.Rotate) || (a == Kind.Rotate && b == Kind.RotateBy);
    }

    protected void Update()
    {
        if (done) return;
        if (args == null) { Destroy(this); return; } // a copy made by Instantiate has no tween
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!started) { started = true; Begin(); }
        // Progress is linear in time whatever easetype says; iTween eases by that key, easeOutExpo
        // by default.
        float t = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
        Apply(t);
        if (t < 1f) return;
        done = true;
        Send("oncomplete", args["oncompleteparams"]);
        Destroy(this);
    }

    void Begin()
    {
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        switch (kind)
        {
            case Kind.Move:
                start = local ? transform.localPosition : transform.position;
                end = Target("position", start, 1f);
                break;
            case Kind.Rotate:
                start = (local ? transform.localRotation : transform.rotation).eulerAngles;
                end = Target("rotation", start, 1f);
                end = start + new Vector3(Turn(end.x - start.x), Turn(end.y - start.y), Turn(end.z - start.z));
                break;
            case Kind.RotateBy:
                start = transform.localRotation.eulerAngles;
                end = start + Target("amount", new Vector3(0f, 0f, 0f), 360f);
                break;
            case Kind.Scale:
                start = transform.localScale;
                end = Target("scale", start, 1f);
                break;
            case Kind.Value:
                // Only numbers work here: Convert.ToSingle throws InvalidCastException on the
                // Vector3, Color or Rect values that iTween's ValueTo also tweens.
                fromValue = Convert.ToSingle(args["from"]);
                toValue = Convert.ToSingle(args["to"]);
                break;
        }
    }

    // The shortest turn for an angle difference, in -180..180.
    static float Turn(float d)
    {
        return ((d % 360f) + 540f) % 360f - 180f;
    }

    // The vector under key (else current), with x/y/z overriding single axes; all times factor.
    Vector3 Target(string key, Vector3 current, float factor)
    {
        Vector3 v = args[key] is Vector3 ? (Vector3)args[key] * factor : current;
        if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]) * factor;
        if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]) * factor;
        if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]) * factor;
        return v;
    }

    void Apply(float t)
    {
        Vector3 v = start + (end - start) * t;
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        switch (kind)
        {
            case Kind.Move:
                if (local) transform.localPosition = v; else transform.position = v;
                break;
            case Kind.Rotate:
                if (local) transform.localRotation = Quaternion.Euler(v); else transform.rotation = Quaternion.Euler(v);
                break;
            case Kind.RotateBy:
                transform.localRotation = Quaternion.Euler(v);
                break;
            case Kind.Scale:
                transform.localScale = v;
                break;
            case Kind.Value:
                Send("onupdate", fromValue + (toValue - fromValue) * t);
                break;
        }
    }

    void Send(string key, object param)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[key + "target"] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }
}
