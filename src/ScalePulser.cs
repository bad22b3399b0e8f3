/*
 * Scales the object up and back once per call; a new pulse first stops the old one and restores
 * its start scale, so pulses never compound.
 */
using UnityEngine;
using System.Collections;

// One scale pulse up and back on demand (the player-type sprites).
public class ScalePulser : MonoBehaviour {
    public float scale = 1.2f;
    public float time = 0.5f;

    Vector3 startScale;
    bool isPulsing;

    public void PulseOnce() {
        StopPulse();
        StartCoroutine(Pulse());
    }

    public void StopPulse() {
        StopAllCoroutines();
        if (isPulsing) {
            transform.localScale = startScale;
            isPulsing = false;
        }
    }

    IEnumerator Pulse() {
        isPulsing = true;
        startScale = transform.localScale;
        for (float s = 0; s < time; s += Time.deltaTime) {
            // A triangle wave: at a quarter of the time the scale is 1.1 times the start, at half
            // the time 1.2.
            transform.localScale = startScale * (1 + (scale - 1) * (1 - Mathf.Abs(2 * s / time - 1)));
            yield return null;
        }
        transform.localScale = startScale;
        isPulsing = false;
    }
}
