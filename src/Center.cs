using UnityEngine;

// The table centre: it flips to show one object at a time (deck, auction board, dice-game board, a new captain).
// Current is shown, Buffer is coming up, Swap is where the shown object is parked when it goes down (see CenterSwap).
public class Center : MonoBehaviour
{
    public GameObject Current;
    public GameObject Buffer;
    public GameObject Swap;
    public bool isFlipped;
    public DiceGameController diceGameController;
}
