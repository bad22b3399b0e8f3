/*
 * Central drop target that holds the table's card list and places, records whether something is
 * dragged over it, and forwards only certain drops to the current phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class Table : MonoBehaviour, PiratesNamespace.DropHandler {

    public List<GameObject> cardPlaces;
    public List<GameObject> payingPlaces;

    public List<Card> cards;

    public GameObject GameSpace;
    public GameObject floor;

    void Start() {
        GameSpace = GameObject.Find("GameSpace");
        floor = GameObject.Find("floor");
    }

    public bool handleDrop(GameObject g) {
        // && binds before ||, so a drop is accepted for an owned Momento while a roll is current,
        // or for an owned StrongAnkles while more than three cards are on the table. Any other
        // drop is refused with false.
        if (g.GetComponent<Momento>() != null && g.GetComponent<Momento>().owner != null && GameManager.getInstance().CurrentRoll != null ||
            g.GetComponent<StrongAnkles>() != null && g.GetComponent<StrongAnkles>().owner != null && cards.Count > 3) {
            GameManager.getInstance().CurrentTurn.phase.processDrop(g.GetComponent<Card>(), this);
            return true;
        }
        return false;
    }

    public bool hasDragOn {
        get;
        private set;
    }

    public void handleDragEnter(GameObject g) {
        hasDragOn = true;
    }

    public void handleDragExit(GameObject g) {
        hasDragOn = false;
    }

    GameObject PiratesNamespace.DropHandler.gameObject {
        get { return gameObject; }
    }
}
