/*
 * AI-side copy of one player's holdings, with ships kept both in one list and per color. AddShip
 * keeps the two in step, and the constructor creates an empty list for every color so lookups by
 * color never miss. GetBestShip caches the highest-scoring ship. ScoredCardData pairs a card with
 * a score in the AI's ranked lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PiratesNamespace.AI
{
    public class PlayerData
    {
        public int Number;
        public int Money;
        public List<CardData> Ships;
        public Dictionary<CardColor, List<CardData>> ShipsByColors;
        public List<CardData> SpecialCards;
        public List<CardData> WaitingCards;
        public List<BargeData> Barges;
        public Dictionary<CardColor, CaptainData> Captains;
        public int Score;

        public PlayerData()
        {
            Ships = new List<CardData>();
            ShipsByColors = new Dictionary<CardColor, List<CardData>>();
            SpecialCards = new List<CardData>();
            WaitingCards = new List<CardData>();
            Barges = new List<BargeData>();
            Captains = new Dictionary<CardColor, CaptainData>();
            foreach (CardColor currentColor in Enum.GetValues(typeof(CardColor)))
            {
                ShipsByColors.Add(currentColor, new List<CardData>());
            }
        }

        private CardData bestShip;
        /// <summary>
        /// -1 marks the cache as empty: the first call fills it, and AddShip does not reset it.
        /// With no ships the result has a null Card and Score -1, and the search reruns on each
        /// call.
        /// </summary>
        private int bestShipScore = -1;
        public ScoredCardData GetBestShip(AI ai)
        {
            if (bestShipScore == -1)
            {
                foreach (CardData shipCard in Ships)
                {
                    int score = ai.EvaluateCard(this, shipCard);
                    if (score > bestShipScore)
                    {
                        bestShipScore = score;
                        bestShip = shipCard;
                    }
                }
            }
            return new ScoredCardData() { Card = bestShip, Score = bestShipScore };
        }

        public void AddShip(CardData card)
        {
            Ships.Add(card);
            ShipsByColors[card.Color].Add(card);
        }

        public void AddCaptain(CaptainData captain)
        {
            // Dictionary.Add throws on a second captain of the same color.
            Captains.Add(captain.Color, captain);
        }
    }

    public class ScoredCardData
    {
        public CardData Card;
        public int Score;
    }
}
