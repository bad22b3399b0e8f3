using UnityEngine;
using PiratesNamespace;

// The dice-game board in the table centre. The turning player drops the victim's wallet coins on it:
// they leave the victim's money and make the bet (Label). The first coin opens a two-dice roll, the first
// die locks the bet, and DiceGame.processRollSequence pays the bet to the turning player on a roll at or
// above it, or back to the victim below it.
public class DiceGameController : MonoBehaviour, DropHandler
{
    public UILabel Label;
    public Player victim;
    public bool isActive;
    public int bet;

    public bool hasDragOn { get; private set; }

    GameObject DropHandler.gameObject
    {
        get { return gameObject; }
    }

    public void init()
    {
        bet = 0;
        Label.text = "0";
        isActive = false;
    }

    public bool handleDrop(GameObject g)
    {
        hasDragOn = false;
        Coin coin = g.GetComponent<Coin>();
        if (!isActive || coin == null || victim == null || coin.value > victim.Money)
            return false;
        raiseBet(coin.value);
        return true;
    }

    // Moves amount of the victim's money onto the board (a dropped coin, or the AI's bet).
    public void raiseBet(int amount)
    {
        victim.Money -= amount;
        victim.Points -= amount;
        victim.ActualAmount = victim.Money;
        victim.Wallet.refresh(victim.Money);
        bet += amount;
        Label.text = bet.ToString();
        if (GameManager.instance.CurrentRoll == null)
        {
            GameManager.instance.CurrentRoll = new Roll();
            Player turning = GameManager.instance.CurrentTurn.phase.TurningPlayer;
            if (!turning.isCpu)
                turning.say("ROLL_DICE", 0.1f);
        }
    }

    public void lockForRoll()
    {
        isActive = false;
    }

    public void handleDragEnter(GameObject g)
    {
        hasDragOn = true;
    }

    public void handleDragExit(GameObject g)
    {
        hasDragOn = false;
    }
}
