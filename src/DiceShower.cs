/*
 * Builds each die of a roll as it is reported, drops it from this object onto the next free place,
 * and keeps the dice in order, so die number n is dice[n-1]. ChangeDice turns the shown die and
 * also the current roll, so a change made by tapping reaches the game through it.
 */
using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;

// Dice of the roll fall from this object onto DicePlaces. While a human's Momento is active, a tap on a die
// chooses it; without a DICE+ die, a further tap on the chosen die turns it to the next face.
public class DiceShower : MonoBehaviour, IDiceRollShower
{
    public List<GameObject> DicePlaces = new List<GameObject>();
    private List<Die_d6> dice = new List<Die_d6>();

    public int ChosenDiceNo { get; private set; }

    void OnEnable()
    {
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    void OnDisable()
    {
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    public void ShowDice(int face)
    {
        // A full row means the last roll's dice are still up, so they are cleared first; with two
        // places a third ShowDice starts again at place 0.
        if (dice.Count == DicePlaces.Count)
            Reset();
        Die_d6 die = GameManager.instance.Builder.buildD6();
        die.transform.parent = transform;
        die.transform.position = transform.position;
        die.face = face;
        DiceFallAnim fall = die.GetComponent<DiceFallAnim>();
        fall.endPos = DicePlaces[dice.Count];
        fall.Tween(face);
        dice.Add(die);
    }

    public void ChangeDice(int diceNo, int face)
    {
        // Die numbers are 1-based; an unknown number changes nothing.
        if (diceNo < 1 || diceNo > dice.Count)
            return;
        dice[diceNo - 1].face = face;
        dice[diceNo - 1].GetComponent<DiceFallAnim>().TweenTo(face);
        if (GameManager.instance.CurrentRoll != null)
            GameManager.instance.CurrentRoll.changeDice(diceNo, face);
    }

    public void Reset()
    {
        foreach (Die_d6 die in dice)
            Destroy(die.gameObject);
        dice.Clear();
        ChosenDiceNo = 0;
    }

    void FingerGestures_OnTap(Vector2 fingerPos)
    {
        SpecialCard active = GameManager.instance.SpecialCards == null ? null : GameManager.instance.SpecialCards.specialCardActive;
        if (!(active is Momento) || active.owner == null || active.owner.isCpu)
            return;
        RaycastHit hit;
        if (!Physics.Raycast(GameManager.instance.CurrentCamera.ScreenPointToRay(fingerPos), out hit))
            return;
        for (int i = 0; i < dice.Count; i++)
        {
            if (hit.collider.gameObject != dice[i].gameObject)
                continue;
            // A second tap on the chosen die steps its face: 3 becomes 4, and 6 wraps to 1.
            if (ChosenDiceNo == i + 1 && !GameManager.instance.DicePlusManager.hasDicePlus)
                ChangeDice(i + 1, dice[i].face % 6 + 1);
            ChosenDiceNo = i + 1;
        }
    }
}
