/*
 * Slides a player's three coin objects between their wallet spot and a laid-out spot, easing them
 * over time, and notifies the waiting sequence when done. A coin's rest spot is recorded the first
 * time it is touched, and target keeps where each coin is headed, so a later move starts from
 * wherever the coin currently is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Lays a player's 10, 5 and 1 coins out of the wallet for an amount and packs them back in.
// A coin's rest place (in the wallet) is its local position when first seen; laid out it is rest + snapOffset.
public class MoneySnap : MonoBehaviour {
    [System.Serializable]
    public class PlayerCoins {
        public GameObject GoldCoin;
        public GameObject SilverCoin;
        public GameObject CopperCoin;
        public GameObject WalletObj;
    }

    public static MoneySnap instance;

    public ActionSequence parentSequence { get; set; }
    public List<PlayerCoins> coins = new List<PlayerCoins>();   // by player id
    public Vector3 snapOffset = new Vector3(0, 0, 0.6f);
    public float time = 0.3f;

    Dictionary<GameObject, Vector3> rest = new Dictionary<GameObject, Vector3>();
    Dictionary<GameObject, Vector3> target = new Dictionary<GameObject, Vector3>();

    void Awake() {
        instance = this;
    }

    public void SnapCoinsTo(GameObject gold, GameObject silver, GameObject copper, Transform wallet, int amount) {
        // Coins are laid out by threshold: 7 shows the silver and copper coins, 12 shows all
        // three, 0 shows none.
        Snap(new GameObject[] { gold, silver, copper }, new bool[] { amount >= 10, amount >= 5, amount >= 1 });
    }

    public void SnapCoinsFrom(GameObject gold, GameObject silver, GameObject copper, Transform wallet) {
        // A new bool[3] is all false, so every coin goes back to its rest spot.
        Snap(new GameObject[] { gold, silver, copper }, new bool[3]);
    }

    public void ResetCoinPosition(GameObject coin) {
        // Puts the coin at its rest spot at once and makes that its target, with no sequence
        // notice.
        target[coin] = Rest(coin);
        coin.transform.localPosition = target[coin];
    }

    Vector3 Rest(GameObject coin) {
        // Only the first sighting is stored, so the rest spot must be read while the coin sits in
        // the wallet; later offsets never overwrite it.
        if (!rest.ContainsKey(coin)) {
            rest[coin] = coin.transform.localPosition;
        }
        return rest[coin];
    }

    void Snap(GameObject[] snapped, bool[] laidOut) {
        // The sequence is taken and cleared before the move, so a later call can set its own
        // parentSequence while this one runs.
        ActionSequence seq = parentSequence;
        parentSequence = null;
        for (int i = 0; i < snapped.Length; i++) {
            target[snapped[i]] = Rest(snapped[i]) + (laidOut[i] ? snapOffset : Vector3.zero);
        }
        StartCoroutine(Move(snapped, seq));
    }

    IEnumerator Move(GameObject[] moved, ActionSequence seq) {
        Vector3[] start = new Vector3[moved.Length];
        for (int i = 0; i < moved.Length; i++) {
            start[i] = moved[i].transform.localPosition;
        }
        for (float s = 0; s < time; s += Time.deltaTime) {
            float t = s / time;
            t = t * t * (3 - 2 * t);
            for (int i = 0; i < moved.Length; i++) {
                moved[i].transform.localPosition = Vector3.Lerp(start[i], target[moved[i]], t);
            }
            yield return null;
        }
        for (int i = 0; i < moved.Length; i++) {
            moved[i].transform.localPosition = target[moved[i]];
        }
        if (seq != null) {
            seq.notifyEnded();
        }
    }
}
