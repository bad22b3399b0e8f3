using UnityEngine;
using System.Collections;

// Moves, turns and scales a transform to a target over a time (the player panels at game start).
public class MoveObjTo : MonoBehaviour {
    public static MoveObjTo instance;

    public ActionSequence parentSequence { get; set; }

    void Awake() {
        instance = this;
    }

    // The tween is Tweener.TweenObjectTo's; the sequence goes on when it has ended.
    public IEnumerator MoveTo(Transform target, Vector3 position, Vector3 eulerAngles, float scale, float time, float delay,
            iTween.EaseType posEase, iTween.EaseType rotEase, iTween.EaseType scaleEase) {
        ActionSequence seq = parentSequence;
        parentSequence = null;
        Tweener.TweenObjectTo(target.gameObject, position, eulerAngles, scale, posEase, rotEase, scaleEase, time, delay);
        yield return new WaitForSeconds(delay + time);
        if (seq != null) {
            seq.notifyEnded();
        }
    }
}
