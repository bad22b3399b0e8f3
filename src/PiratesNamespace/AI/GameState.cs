/*
 * Snapshot of the game that the AI reasons over. CalculateCaptainRequiredCards sets, for each
 * color, the ship count needed to hold that color's captain. It starts at 2 and becomes one more
 * than the largest count any player already has, once that count is 2 or more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PiratesNamespace.AI
{
    public class GameState
    {
        public PlayerData[] Players;
        public CardData[] AvailableCards;
        public Dictionary<CardColor, int> CaptainRequiredCards;
        public PhaseType Phase;
        public int CurrentAuctionBid;
        public int CurrentAuctionWinner;
        public int CurrentRoll;
        public int CurrentTurn;
        public int TurnsToEnd;

        public GameState() { }
        public void CalculateCaptainRequiredCards()
        {
            CaptainRequiredCards = new Dictionary<CardColor, int>();
            foreach (CardColor currentColor in Enum.GetValues(typeof(CardColor)))
            {
                CaptainRequiredCards.Add(currentColor, 2);
            }
            foreach (var currentPlayer in Players)
            {
                foreach (var currentColor in currentPlayer.ShipsByColors.Keys)
                {
                    // The requirement only grows, so order does not matter: red counts of 3 and 2
                    // end at 4 either way.
                    if (currentPlayer.ShipsByColors[currentColor].Count >= CaptainRequiredCards[currentColor])
                        CaptainRequiredCards[currentColor] = currentPlayer.ShipsByColors[currentColor].Count + 1;
                }
            }
        }
    }
}
