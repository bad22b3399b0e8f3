/*
 * Holds the two dice values of one roll, where 0 means a die has not been read yet. setNewDice
 * fills the dice in arrival order, changeDice overwrites a chosen one, and ready is set once both
 * are non-zero. Creating a Roll starts a new dice reading on DicePlusManager, and finalize resets
 * the dice and their lights.
 */
using UnityEngine;

namespace PiratesNamespace
{
    public class Roll
    {
        public int dice1;
        public int dice2;
        public bool ready;

        public Roll()
        {
            GameManager.instance.DicePlusManager.InitNewDiceShower();
        }

        public bool empty
        {
            get
            {
                return dice1 == 0 && dice2 == 0;
            }
        }

        public void setNewDice(int d)
        {
            // Once dice1 is set, every later value goes to dice2, so a third value overwrites the
            // second die.
            if (dice1 == 0)
            {
                dice1 = d;
                if (!GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
                    GameManager.instance.CurrentTurn.phase.TurningPlayer.say("ROLL_DICE_ONCE_MORE", 5f);
            }
            else
                dice2 = d;
            if (dice1 != 0 && dice2 != 0)
            {
                GameManager.instance.CurrentTurn.phase.TurningPlayer.dontSay();
                ready = true;
            }
        }

        /// <summary>
        /// Any diceNo other than 1 writes to dice2.
        /// </summary>
        public void changeDice(int diceNo, int newValue)
        {
            if (diceNo == 1)
                dice1 = newValue;
            else
                dice2 = newValue;
            if (dice1 != 0 && dice2 != 0)
                ready = true;
        }

        public int sum()
        {
            return dice1 + dice2;
        }

        public void finalize()
        {
            GameManager.instance.DicePlusManager.StopLights();
            GameManager.instance.DicePlusManager.resetDices();
        }
    }
}
