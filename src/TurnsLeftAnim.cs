using UnityEngine;
using System.Collections;

// Shows the turns left (cards left in the deck over the number of players) with one pulse of its label.
public class TurnsLeftAnim : MonoBehaviour {
    public static TurnsLeftAnim instance;

    public ActionSequence parentSequence { get; set; }
    public UILabel label;
    public float time = 1f;
    public float pulse = 0.5f;

    void Awake() {
        instance = this;
    }

    public void ShowTurnsLeft() {
        StartCoroutine(Show(parentSequence));
        parentSequence = null;
    }

    IEnumerator Show(ActionSequence seq) {
        GameManager game = GameManager.getInstance();
        label.text = (game.MainDeck.CardIndexes.Count / game.Players.Count).ToString();
        Vector3 scale = label.transform.localScale;
        for (float s = 0; s < time; s += Time.deltaTime) {
            label.transform.localScale = scale * (1 + pulse * (1 - Mathf.Abs(2 * s / time - 1)));
            yield return null;
        }
        label.transform.localScale = scale;
        if (seq != null) {
            seq.notifyEnded();
        }
    }
}
