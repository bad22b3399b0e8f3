using UnityEngine;
using System.Collections.Generic;

// Deals the auction's cards from the deck to the table places, one NewCardFlow after another.
public class Shuffle : MonoBehaviour {
    public static Shuffle instance;

    public ActionSequence parentSequence { get; set; }
    public bool firstCards;                                  // the game's first deal
    public List<Transform> firstPos = new List<Transform>(); // per-seat places, rebuilt by PortraitSelect
    public List<Transform> secondPos = new List<Transform>();

    void Awake() {
        instance = this;
    }

    public void ShuffleCards(int playerCount) {
        ActionSequence seq = parentSequence;
        parentSequence = null;
        for (int i = 0; i < playerCount; i++) {
            seq.AddAsNext(new NewCardFlow(firstCards));
        }
        seq.notifyEnded();
    }
}
