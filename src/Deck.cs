using System.Collections.Generic;
using UnityEngine;

// The deck: CardIndexes are the indexes (into CardManager.cards, the card list of Resources/Cards.txt)
// of the cards still to be dealt, top first.
public class Deck : MonoBehaviour
{
    public CardManager cardManager;
    public List<int> CardIndexes = new List<int>();

    // Refills the deck with every card in random order.
    public void reset()
    {
        CardIndexes.Clear();
        for (int i = 0; i < cardManager.cards.Length; i++)
            CardIndexes.Insert(Random.Range(0, CardIndexes.Count + 1), i);
    }

    // Takes the top card (on the game's first deal the topmost ship) and makes it at the deck.
    public Card createCardOnTop(bool firstTurn)
    {
        int pos = 0;
        if (firstTurn)
            while (pos < CardIndexes.Count - 1 && !(cardManager.cards[CardIndexes[pos]] is Ship))
                pos++;
        int index = CardIndexes[pos];
        CardIndexes.RemoveAt(pos);
        Card c = (Card)Instantiate(cardManager.cards[index], transform.position, transform.rotation);
        c.id = index;
        return c;
    }
}
