using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Flies coins between two places through an arc centre, and shows points won or lost over a player's board.
public class MoneyFlowTween : MonoBehaviour {
    public static MoneyFlowTween instance;

    public ActionSequence parentSequence { get; set; }
    public float coinTime = 0.5f;
    public float coinGap = 0.15f;
    public UILabel pointsLabel;     // prefab cloned by PointsFlow
    public float pointsTime = 1f;
    public float pointsRise = 0.5f;

    void Awake() {
        instance = this;
    }

    // straight: fly in a line instead of through center; notify: tell parentSequence when done; sound: play COIN_FLOW.
    public void SendMoney(Transform from, Transform to, Vector3 center, int amount, bool straight, bool notify, bool sound) {
        ActionSequence seq = notify ? parentSequence : null;
        parentSequence = null;
        if (straight) {
            center = (from.position + to.position) / 2;
        }
        if (sound) {
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.COIN_FLOW);
        }
        StartCoroutine(Fly(from.position, to.position, center, amount, seq));
    }

    IEnumerator Fly(Vector3 a, Vector3 b, Vector3 c, int amount, ActionSequence seq) {
        List<Coin> coins = new List<Coin>();
        foreach (int value in new int[] { 10, 5, 1 }) {
            for (; amount >= value; amount -= value) {
                Coin coin = GameManager.getInstance().Builder.buildCoin(value);
                coin.transform.position = a;
                coins.Add(coin);
            }
        }
        float total = coinTime + coinGap * (coins.Count - 1);
        for (float s = 0; s < total; s += Time.deltaTime) {
            for (int i = 0; i < coins.Count; i++) {
                float t = Mathf.Clamp01((s - i * coinGap) / coinTime);
                coins[i].transform.position = a * ((1 - t) * (1 - t)) + c * (2 * (1 - t) * t) + b * (t * t);
            }
            yield return null;
        }
        foreach (Coin coin in coins) {
            Destroy(coin.gameObject);
        }
        if (seq != null) {
            seq.notifyEnded();
        }
    }

    // Shows the points change (delta; every caller starts from 0) over target for a while, rising if `rise`.
    public static void PointsFlow(GameObject target, int from, int delta, bool rise) {
        instance.StartCoroutine(instance.Points(target.transform, delta, rise));
    }

    IEnumerator Points(Transform target, int delta, bool rise) {
        UILabel label = (UILabel)Instantiate(pointsLabel);
        label.transform.parent = target;
        label.transform.localPosition = Vector3.zero;
        label.text = (delta > 0 ? "+" : "") + delta;
        for (float s = 0; s < pointsTime; s += Time.deltaTime) {
            if (rise) {
                label.transform.localPosition = Vector3.up * (pointsRise * s / pointsTime);
            }
            yield return null;
        }
        Destroy(label.gameObject);
    }
}
