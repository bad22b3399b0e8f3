/*
 * Base for the computer player's auction bid. AuctionMove ranks every available card for every
 * player, finds the opponent and the seat distances, then lets a subclass pick the cards in play
 * and set Bet. Init must supply the AI first. The protected fields are filled in order by
 * AuctionMove and read by the subclass steps calculateBestCards and calculateBet. Any exception is
 * caught and appended to AIDebugString, leaving Bet at whatever value it had reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PiratesNamespace.AI
{
    public abstract class AuctionAI
    {
        public volatile string AIDebugString;
        public int Bet;
        protected AI ai;
        /// <summary>
        /// One list per entry of State.Players, each sorted best first; the lists are later indexed
        /// by player number, so Players[i].Number is expected to equal i.
        /// </summary>
        protected List<List<ScoredCardData>> playersBenefits;
        protected PlayerData opponent;
        protected int distanceToMyOpponentByRight;
        protected int distanceToMyOpponentByLeft;
        protected int distanceToWinnerByHisLeft;
        protected int distanceToWinnerByHisRight;
        protected int distanceFromOpponentToWinnerByWinnersLeft;
        protected int distanceFromOpponentToWinnerByWinnersRight;
        protected ScoredCardData myBestCard;
        protected ScoredCardData opponentBestCard;

        public abstract int calculatePlayerScoreForCaptains(PlayerData player);

        public void Init(AI ai)
        {
            this.ai = ai;
        }

        #region Auction
        public void AuctionMove()
        {
            try
            {
                AIDebugString = string.Empty;
                // Bet restarts at 0 because both calculateBet versions count up from its current
                // value.
                Bet = 0;
                if (ai.State.AvailableCards.Length == 0)
                {
                    // With nothing to auction, no bet is computed and MadeMove is cleared.
                    ai.MadeMove = false;
                    return;
                }
                calculatePlayersBenefits();
                int myScore = ai.State.Players[ai.PlayerNumber].Score;
                opponent = ai.GetOpponent();
                AIDebugString += "My opponent is " + opponent.Number + " because his score is " + opponent.Score + " and my score is " + myScore + "\r\n";
                AIDebugString += "my preferences:\r\n";
                foreach (var currentClassedCard in playersBenefits[ai.PlayerNumber])
                {
                    AIDebugString += currentClassedCard.Score + " points for " + currentClassedCard.Card.Type + " " + currentClassedCard.Card.SwagRoll + " " + currentClassedCard.Card.Coins + "\r\n";
                }
                calculateDistanceToPlayers();
                calculateBestCards();
                calculateBet();
                AIDebugString += "I could pay " + Bet + " ducates for my best card " + myBestCard.Card.Type + " " + myBestCard.Card.SwagRoll + " " + myBestCard.Card.Coins + "\r\n";
                AIDebugString += "Because my opponent (" + opponent.Number + ") would take then " + opponentBestCard.Card.Type + " " + opponentBestCard.Card.SwagRoll + " " + opponentBestCard.Card.Coins + "\r\n";
                AIDebugString += "I would gain " + myBestCard.Score + " points for card and loose " + (36 * Bet) + " for ducates. Opponent would gain " + opponentBestCard.Score + " points for card and earn " + (Bet / (distanceToMyOpponentByRight + 1)) + " ducates\r\n";
            }
            catch (Exception ex) { AIDebugString += "EXCEPTION: " + ex.Message + "\r\n" + ex.Source + "\r\n"; }
        }

        protected void calculatePlayersBenefits()
        {
            playersBenefits = new List<List<ScoredCardData>>();
            foreach (var currentAIPlayer in ai.State.Players)
            {
                // Every PlayerData.Score is overwritten here, before GetOpponent is called.
                currentAIPlayer.Score = ai.calculatePlayerScore(currentAIPlayer);
                AIDebugString += "Player " + currentAIPlayer.Number + " score: " + currentAIPlayer.Score + "\r\n";
                var classedCards = new List<ScoredCardData>();
                foreach (var currentCard in ai.State.AvailableCards)
                {
                    var score = ai.CalculateBenefitForTakingCard(currentAIPlayer, currentCard);
                    classedCards.Add(new ScoredCardData() { Card = currentCard, Score = score });
                }
                // Comparing y with x sorts by descending Score, so index 0 is the player's most
                // valuable card.
                classedCards.Sort(new Comparison<ScoredCardData>((ScoredCardData x, ScoredCardData y) => y.Score - x.Score));
                playersBenefits.Add(classedCards);
            }
        }

        protected abstract void calculateBestCards();

        protected void calculateDistanceToPlayers()
        {
            // Seat distances run around the table in increasing player number: with 4 players, me
            // at 0 and the opponent at 3, ByRight is 3 and ByLeft is 1.
            distanceToMyOpponentByRight = mod(opponent.Number - ai.PlayerNumber, ai.State.Players.Length);
            distanceToMyOpponentByLeft = mod(ai.PlayerNumber - opponent.Number, ai.State.Players.Length);
            distanceToWinnerByHisLeft = mod(ai.State.CurrentAuctionWinner - ai.PlayerNumber, ai.State.Players.Length);
            distanceToWinnerByHisRight = mod(ai.PlayerNumber - ai.State.CurrentAuctionWinner, ai.State.Players.Length);
            distanceFromOpponentToWinnerByWinnersLeft = mod(ai.State.CurrentAuctionWinner - opponent.Number, ai.State.Players.Length);
            distanceFromOpponentToWinnerByWinnersRight = mod(opponent.Number - ai.State.CurrentAuctionWinner, ai.State.Players.Length);
        }

        protected abstract void calculateBet();
        #endregion

        protected int mod(int x, int m)
        {
            // Unlike %, the result stays in 0..m-1 for negative x: mod(-1, 4) = (-1 + 4) % 4 = 3.
            return (x % m + m) % m;
        }
    }
}
