/*
 * Debug overlay toggled by the CARDDEBUG button that lets a tester pick a player slot and a
 * special card, then write the card's enum value into that slot of
 * GameManager.instance.MainDeck.CardIndexes. The chosen slot and card persist in fields between
 * OnGUI calls, and the INSERT button applies them.
 */
using UnityEngine;

public class SpecialCardsSelectionDebug : MonoBehaviour
{

    bool menuActive = false;
    int selectedPlayer = 1;
    /// <summary>
    /// Defaults are the second slot (index 1) and momento, shown as 2 momento until changed.
    /// </summary>
    SpecialCard specialCard = SpecialCard.momento;

    /// <summary>
    /// The explicit numbers, not declaration order, are what InsertCard stores; 52, 57 and values
    /// below 47 are not offered.
    /// </summary>
    enum SpecialCard
    {
        krakenAttack = 47,
        easySwag = 48,
        boarding = 49,
        crewRiot = 50,
        barge = 51,
        blackbeard = 53,
        virtuoso = 54,
        additionalWeapon = 55,
        diceGame = 56,
        momento = 59,
        strongAnkles = 58
    }

    void OnGUI()
    {

        // Flips on each click, so the panel stays open across frames until clicked again.
        if (GUI.Button(new Rect(0, 0, 100, 50), "CARDDEBUG"))
            menuActive = !menuActive;

        if (menuActive)
        {
            //Players Select Panel.
            if (GUI.Button(new Rect(40, 20, 80, 50), "Place1"))
                selectedPlayer = 0;
            if (GUI.Button(new Rect(130, 20, 80, 50), "Place2"))
                selectedPlayer = 1;
            if (GUI.Button(new Rect(220, 20, 80, 50), "Place3"))
                selectedPlayer = 2;
            if (GUI.Button(new Rect(310, 20, 80, 50), "Place4"))
                selectedPlayer = 3;

            //Cards Panel.
            if (GUI.Button(new Rect(40, 80, 80, 30), "AddWeap"))
                specialCard = SpecialCard.additionalWeapon;
            if (GUI.Button(new Rect(130, 80, 80, 30), "Barge"))
                specialCard = SpecialCard.barge;
            if (GUI.Button(new Rect(220, 80, 80, 30), "Blackbeard"))
                specialCard = SpecialCard.blackbeard;
            if (GUI.Button(new Rect(310, 80, 80, 30), "Boarding"))
                specialCard = SpecialCard.boarding;
            if (GUI.Button(new Rect(400, 80, 80, 30), "CrewRiot"))
                specialCard = SpecialCard.crewRiot;
            if (GUI.Button(new Rect(490, 80, 80, 30), "DiceGame"))
                specialCard = SpecialCard.diceGame;
            if (GUI.Button(new Rect(40, 120, 80, 30), "EasySwag"))
                specialCard = SpecialCard.easySwag;
            if (GUI.Button(new Rect(130, 120, 80, 30), "Kraken"))
                specialCard = SpecialCard.krakenAttack;
            if (GUI.Button(new Rect(220, 120, 80, 30), "Momento"))
                specialCard = SpecialCard.momento;
            if (GUI.Button(new Rect(310, 120, 80, 30), "StrAnkl"))
                specialCard = SpecialCard.strongAnkles;
            if (GUI.Button(new Rect(400, 120, 80, 30), "Virtuoso"))
                specialCard = SpecialCard.virtuoso;

            if (GUI.Button(new Rect(100, 160, 200, 30), "INSERT"))
                InsertCard(selectedPlayer, specialCard);

            // Slots are zero-based internally, so one is added for display.
            GUI.Label(new Rect(400, 20, 300, 50), "Selected: " + (selectedPlayer + 1) + " " + specialCard.ToString());

        }
    }

    void InsertCard(int player, SpecialCard card)
    {
        // Requiring at least four entries keeps every slot index 0 to 3 in range; with fewer,
        // nothing is changed and only a message is logged.
        if (GameManager.instance.MainDeck.CardIndexes.Count >= 4)
        {
            // Overwrites the entry for that slot, e.g. Place3 with Kraken sets CardIndexes[2] to
            // 47.
            GameManager.instance.MainDeck.CardIndexes[player] = (int)card;
            Debug.Log(card.ToString() + " added for next turn at place " + player);
        }
        else
        {
            Debug.Log("Cannot insert card (prabobly its last round u playin FOOL!)");
        }
    }



}
