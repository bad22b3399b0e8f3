/*
 * Decides whether the computer player plays Momento to change one die, issues it through
 * AIMovesManager.UseMomento if so, and returns whether it did. While Momento is the active special
 * card, it reacts to the dice game. On its own throw it lifts a roll that falls short of the bet;
 * on another player's throw it pulls a roll that meets the bet back below it. In the roll phase it
 * ranks the sums 2 to 12 by the coins of the ships that roll them and steers the roll to the best
 * sum it can reach.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PiratesNamespace.AI
{
	public class MomentoAI
	{
		protected AI ai;

		public void Init(AI ai)
		{
			this.ai = ai;
		}

		public bool UseMomento()
		{
			bool activated = GameManager.instance.SpecialCards.specialCardActive is Momento;
			bool myThrow = GameManager.instance.CurrentTurn.phase.TurningPlayer.sequentialId == ai.PlayerNumber;
            bool result = false;
            if (activated)
            {
                Roll roll = GameManager.instance.CurrentRoll;
                int bet = GameManager.instance.Center.diceGameController.bet;
                int turnSum = roll.sum();
                if (myThrow)
                {
                    if (turnSum < bet)
                    {
                        // Keeping one die and setting the other to 6: with bet 9 and a roll of 2 +
                        // 4, 2 + 6 = 8 falls short but 4 + 6 = 10 reaches it, giving (1, 6).
                        if (roll.dice1 + 6 >= bet)
                        {
                            AIMovesManager.instance.UseMomento(2, 6);
                            result = true;
                        }
                        else if (roll.dice2 + 6 >= bet)
                        {
                            AIMovesManager.instance.UseMomento(1, 6);
                            result = true;
                        }
                    }
                }
                else if (bet <= turnSum)
                {
                    // Keeping one die and setting the other to 1: with bet 8 and a roll of 5 + 5,
                    // 5 + 1 = 6 is below the bet, giving (2, 1).
                    if (roll.dice1 + 1 < bet)
                    {
                        AIMovesManager.instance.UseMomento(2, 1);
                        result = true;
                    }
                    else if (roll.dice2 + 1 < bet)
                    {
                        AIMovesManager.instance.UseMomento(1, 1);
                        result = true;
                    }
                }
            }
            else if (ai.State.Phase == PhaseType.Roll)
			{
				List<int> bestNumbers = getBestNumbersForMomento();
				Debug.Log("My preferences for momento: ");
				foreach (var curNumber in bestNumbers)
				{
					Debug.Log(curNumber);
				}
				int d1 = GameManager.instance.CurrentRoll.dice1;
				int d2 = GameManager.instance.CurrentRoll.dice2;
				// Changing one die reaches every sum from the lower die + 1 to the higher die + 6:
				// a roll of 2 and 5 reaches 3 to 11.
				int low = System.Math.Min(d1, d2) + 1;
				int high = System.Math.Max(d1, d2) + 6;
				int swag = 0;
				foreach(int number in bestNumbers)
				{
					if (number >= low && number <= high)
					{
						swag = number;
						break;
					}
				}
				// swag 0 means no listed sum was reachable, since sums start at 2.
				if (swag != 0)
				{
					// d1 is kept when the target lies in d1 + 1..d1 + 6, otherwise d2; the second
					// argument is the value that brings the pair to swag. For a roll of 2 and 5,
					// target 3 gives (2, 1) and target 10 gives (1, 5).
					if (swag > d1 && swag <= d1 + 6)
					{
						AIMovesManager.instance.UseMomento(2, swag - d1);
						result = true;
					}
					else
					{
						AIMovesManager.instance.UseMomento(1, swag - d2);
						result = true;
					}
				}
			}
            return result;
		}

		private List<int> getBestNumbersForMomento()
		{
			Dictionary<int, int> scores = new Dictionary<int, int>();
			for (int i = 2; i <= 12; i++)
				scores.Add(i, 0);
			Dictionary<CardColor, int> otherPlayerscoresForColors = new Dictionary<CardColor, int>();
			Dictionary<CardColor, int> myscoresForColors = new Dictionary<CardColor, int>();
			foreach (CardColor curColor in System.Enum.GetValues(typeof(CardColor)))
			{
				otherPlayerscoresForColors.Add(curColor, 0);
				myscoresForColors.Add(curColor, 0);
			}
			foreach (var curPlayer in ai.State.Players)
			{
				foreach (var curShip in curPlayer.Ships)
				{
					int score = 0;
					if (curPlayer.Number == ai.PlayerNumber)
					{
						// The per-color tables hold only 0, so each of my ships adds its Coins to
						// its SwagRoll and each other player's ship subtracts its Coins: my 2-coin
						// ship and an opponent's 1-coin ship on 8 give scores[8] = 1. SwagRoll
						// must lie in 2..12, the only keys.
						score += curShip.Coins + myscoresForColors[curShip.Color];
					}
					else
					{
						score += otherPlayerscoresForColors[curShip.Color] - curShip.Coins;
						otherPlayerscoresForColors[curShip.Color] = 0;
					}
					scores[curShip.SwagRoll] += score;
				}
			}
			// 7 turns left give 2; fewer than 3 give 0, which is raised to 1.
			int minScoreForMomento = ai.State.TurnsToEnd / 3;
			if (minScoreForMomento == 0)
				minScoreForMomento = 1;
			Debug.Log("Minimum score for momento " + minScoreForMomento);
			Debug.Log("Scores for momento: ");
			for (int i = 2; i <= 12; i++)
			{
				Debug.Log(i + ": " + scores[i]);
			}
			return SortDictionary(scores, minScoreForMomento);
		}

		private List<int> SortDictionary(Dictionary<int, int> scores, int minimumScore)
		{
			List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
			foreach (var curPair in scores)
			{
				list.Add(new KeyValuePair<int, int>(curPair.Key, curPair.Value));
			}
			List<KeyValuePair<int, int>> filtered = new List<KeyValuePair<int, int>>();
			foreach (var curitem in list)
			{
				if (curitem.Value >= minimumScore)
					filtered.Add(curitem);
			}
			// Sums below the minimum are already dropped, and the rest are ordered by score
			// descending; an empty list means no Momento in the roll phase.
			filtered = filtered.OrderByDescending(pair => pair.Value).ToList();
			List<int> result = new List<int>();
			foreach (var curPair in filtered)
			{
				result.Add(curPair.Key);
			}
			return result;
		}
	}
}
