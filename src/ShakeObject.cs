using UnityEngine;

// Shakes an object's local position at random by up to an amount for a while, then puts it back.
public class ShakeObject : MonoBehaviour {
    float amount;
    float timeLeft;
    Vector3 startPosition;

    public static void Shake(GameObject target, float amount, float duration) {
        ShakeObject shake = target.GetComponent<ShakeObject>();
        if (shake == null) {
            shake = target.AddComponent<ShakeObject>();
            shake.startPosition = target.transform.localPosition;
        }
        shake.amount = amount;
        shake.timeLeft = duration;
    }

    void Update() {
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0) {
            transform.localPosition = startPosition + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), Random.Range(-amount, amount));
        } else {
            transform.localPosition = startPosition;
            Destroy(this);
        }
    }
}
