using UnityEngine;
using System.Collections;

// Flips the table centre to bring an object up (the deck, the auction board, the dice-game board,
// a new captain) or nothing, parking what was up at Center.Swap, as CenterSwap does.
public class CenterSwapAnimation : MonoBehaviour {
    public static CenterSwapAnimation instance;

    public ActionSequence parentSequence { get; set; }
    public float time = 0.5f;

    void Awake() {
        instance = this;
    }

    // notify: tell parentSequence when done; smooth: eased rather than linear; fullTime: false flips in half the time.
    public IEnumerator Swap(GameObject goingUp, bool notify, bool smooth = true, bool fullTime = true) {
        ActionSequence seq = notify ? parentSequence : null;
        parentSequence = null;
        Center center = GameManager.getInstance().Center;
        if (center.Current != goingUp) {
            center.Buffer = goingUp;
            Quaternion upRotation = center.transform.rotation;
            if (goingUp != null) {
                upRotation = goingUp.transform.rotation;
                if (goingUp.transform.parent != center.transform) {
                    goingUp.transform.parent = center.transform;
                    goingUp.transform.localPosition = Vector3.zero;
                }
            }
            float startX = center.isFlipped ? 180f : 0f;
            float duration = fullTime ? time : time / 2;
            for (float s = 0; s < duration; s += Time.deltaTime) {
                float t = s / duration;
                if (smooth) t = t * t * (3 - 2 * t);
                center.transform.rotation = Quaternion.Euler(startX + 180f * t, 0, 0);
                yield return null;
            }
            center.transform.rotation = Quaternion.Euler(startX + 180f, 0, 0);
            center.isFlipped = !center.isFlipped;
            if (center.Current != null) {
                center.Current.transform.parent = center.Swap.transform;
                center.Current.transform.position = center.Swap.transform.position;
            }
            center.Current = center.Buffer;
            if (center.Current != null) {
                center.Current.transform.rotation = upRotation;
            }
            center.Buffer = null;
        }
        if (seq != null) {
            seq.notifyEnded();
        }
    }
}
