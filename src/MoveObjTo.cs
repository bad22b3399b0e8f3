using UnityEngine;
using System.Collections;

// Moves, turns and scales a transform to a target over a time (the player panels at game start).
public class MoveObjTo : MonoBehaviour {
    public static MoveObjTo instance;

    public ActionSequence parentSequence { get; set; }

    void Awake() {
        instance = this;
    }

    // Every ease is drawn as one smooth in-out curve.
    public IEnumerator MoveTo(Transform obj, Vector3 position, Vector3 eulerAngles, float scale, float time, float delay,
            iTween.EaseType posEase, iTween.EaseType rotEase, iTween.EaseType scaleEase) {
        ActionSequence seq = parentSequence;
        parentSequence = null;
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        Vector3 startPos = obj.position;
        Vector3 startRot = obj.eulerAngles;
        Vector3 turn = eulerAngles - startRot;
        turn = new Vector3(ShortAngle(turn.x), ShortAngle(turn.y), ShortAngle(turn.z));
        Vector3 startScale = obj.localScale;
        Vector3 endScale = new Vector3(scale, scale, scale);
        for (float s = 0; s < time; s += Time.deltaTime) {
            float t = s / time;
            t = t * t * (3 - 2 * t);
            obj.position = Vector3.Lerp(startPos, position, t);
            obj.rotation = Quaternion.Euler(startRot + turn * t);
            obj.localScale = Vector3.Lerp(startScale, endScale, t);
            yield return null;
        }
        obj.position = position;
        obj.rotation = Quaternion.Euler(eulerAngles);
        obj.localScale = endScale;
        if (seq != null) {
            seq.notifyEnded();
        }
    }

    static float ShortAngle(float a) {
        return ((a % 360f) + 540f) % 360f - 180f;
    }
}
