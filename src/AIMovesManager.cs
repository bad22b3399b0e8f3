using System.Collections;
using UnityEngine;
using PiratesNamespace;

// Carries out a computer player's moves (decided by AI and MomentoAI) through the game code that a
// human's touch reaches: bids through the auction board, cards as drops on their targets.
public class AIMovesManager : MonoBehaviour
{
    public static AIMovesManager instance;

    void Awake()
    {
        instance = this;
    }

    static Player Me
    {
        get { return GameManager.instance.CurrentTurn.phase.TurningPlayer; }
    }

    static Card TableCard(CardType type)
    {
        return GameManager.instance.MainTable.cards.Find(c => c.Type == type);
    }

    // The ship or barge with that data in any fleet; without one (the CPU has no ship), its own fleet.
    static DropHandler Target(CardData data)
    {
        foreach (Player p in GameManager.instance.Players)
        {
            Card card = data == null ? null : p.Fleet.AllCards.Find(c => c.id == data.Id);
            if (card != null)
            {
                return card;
            }
        }
        return Me.Fleet;
    }

    static void Drop(Card card, DropHandler target)
    {
        GameManager.instance.CurrentTurn.phase.processDrop(card, target);
    }

    // A bid above the current price is made as a human's submitted bid; otherwise the CPU passes.
    public void Bid(int amount)
    {
        GameManager.instance.Auction.Submit(amount);
    }

    // Takes the table card as a drop on the CPU's fleet, or on its first target if it needs one.
    public void ChooseCard(CardData card)
    {
        Card c = GameManager.instance.MainTable.cards.Find(x => x.id == card.Id);
        SpecialCard sc = c as SpecialCard;
        Drop(c, sc != null && sc.playableHandlers(Me).Count > 0 ? sc.playableHandlers(Me)[0] : Me.Fleet);
    }

    public void UseAdditionalWeapon(CardData ship)
    {
        Drop(TableCard(CardType.AdditionalWeapon), Target(ship));
    }

    public void UseBoarding(CardData ship)
    {
        Drop(TableCard(CardType.Boarding), Target(ship));
    }

    public void UseKrakenAttack(CardData card)
    {
        Drop(TableCard(CardType.KrakenAttack), Target(card));
    }

    public void UseBlackBeard(CardColor color)
    {
        Drop(TableCard(CardType.BlackBeard), Me.getCaptain(color));
    }

    public void UseVirtuoso(CardColor color)
    {
        Drop(TableCard(CardType.Virtuoso), Me.Barges.Find(b => b.color == color));
    }

    public void UseBarge(CardColor color)
    {
        Barge barge = (Barge)TableCard(CardType.Barge);
        Drop(barge, Me.Fleet);
        StartCoroutine(AfterSpecialPlayed(() =>
        {
            barge.chooseColor(color);
            Destroy(barge.ColorChoice.gameObject);
        }));
    }

    public void UseDiceGame(int playerNumber, int bet)
    {
        Drop(TableCard(CardType.DiceGame), GameManager.instance.Players.Find(p => p.sequentialId == playerNumber).Fleet);
        StartCoroutine(AfterSpecialPlayed(() =>
        {
            GameManager.instance.Center.diceGameController.raiseBet(bet);
            DicePlusConnectionManager.Instance.roll();
            DicePlusConnectionManager.Instance.roll();
        }));
    }

    // Plays the CPU's Momento on the table and turns that die to the new face. The CPU asked is the last
    // player holding a Momento (SpecialCardsManager.waitForMomento), so its card is the one played.
    public void UseMomento(int diceNo, int newValue)
    {
        SpecialCard momento = null;
        foreach (Player p in GameManager.instance.Players)
        {
            momento = p.Hand.Find(c => c is Momento) ?? momento;
        }
        if (momento != null)
        {
            Drop(momento, GameManager.instance.MainTable);
            GameManager.instance.DicePlusManager.DiceShower.ChangeDice(diceNo, newValue);
        }
    }

    // Waits until the card played by the CPU waits for its choice (colour, bet) and then makes it.
    IEnumerator AfterSpecialPlayed(System.Action choice)
    {
        while (!GameManager.instance.CurrentTurn.phase.waitingForSpecial)
        {
            yield return null;
        }
        choice();
    }
}
