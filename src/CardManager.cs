using UnityEngine;
/// <summary>
/// Manager for the cards.
/// </summary>
public class CardManager : MonoBehaviour {
    public Card[] cards;
}
