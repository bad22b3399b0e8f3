// Shows the dice of a roll on screen (DicePlusManager.DiceShower).
public interface IDiceRollShower
{
    // The die (1 or 2) the player tapped, 0 for none.
    int ChosenDiceNo { get; }
    // Shows the next die of the roll with that face.
    void ShowDice(int face);
    // Turns die 1 or 2 to a new face and changes the current roll.
    void ChangeDice(int diceNo, int face);
    // Clears the dice for the next roll.
    void Reset();
}
