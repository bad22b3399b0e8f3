/*
 * Drives one computer-controlled player. Each MyTurn call rebuilds a GameState snapshot from
 * GameManager, covering players, scores and table cards, and then acts by phase. In auctions the
 * AuctionAI runs on a worker thread, and a coroutine submits the bid once it finishes. In card
 * choice every table card is scored through the CardEvaluator and the best one is played through
 * AIMovesManager. MadeMove allows one action per phase or player change, while OnPhaseChanged,
 * OnBid and OnPlayerChanged feed game events into State. Init must run first, since it creates
 * State and the helper AIs that share this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace PiratesNamespace.AI
{
    public class AI : MonoBehaviour
    {
        CardEvaluator cardEvaluator;
        MomentoAI momentoAI;
        AuctionAI auctionAI;

        public AILevel Level;
        public int PlayerNumber;
        public GameState State;
        Thread thread;
        /// <summary>
        /// Set once an action is started for the current phase; cleared by OnPhaseChanged and
        /// OnPlayerChanged so the next MyTurn can act again.
        /// </summary>
        public bool MadeMove;

        public void Init(int playerId, AILevel level)
        {
            Level = level;
            PlayerNumber = playerId;
            State = new GameState();
            // Starts at -1 because clearAuctionState increments it at every auction phase, so the
            // first auction counts as turn 0.
            State.CurrentTurn = -1;

            // Each helper receives this instance in Init, so the evaluators must be created after
            // Level and State are set.
            initCardEvaluator();
            initMomentoAI();
            initAuctionAI();
        }
        public void MyTurn()
        {
            Debug.Log("MyTurn invoked AI " + PlayerNumber + ", " + MadeMove + ", " + GameManager.instance.CurrentTurn.phase.Type);
            // Guards against repeated MyTurn calls in the same phase issuing a second move.
            if (MadeMove) return;
            MadeMove = true;
            // The snapshot is rebuilt from live game objects on every move, so decisions never
            // rely on stale data from an earlier turn.
            buildGameState();
            buildAvailableCards();

            switch (GameManager.instance.CurrentTurn.phase.Type)
            {
                case PhaseType.Auction:
                    // A new worker thread starts only when no earlier auction computation is still
                    // running; the coroutine then polls for its result on the main thread.
                    if (thread == null || !thread.IsAlive)
                    {
                        thread = new Thread(auctionAI.AuctionMove);
                        thread.Start();
                        AIMovesManager.instance.StartCoroutine(waitForAI());
                    }
                    break;
                case PhaseType.CardChoice:
                    cardChoiceMove();
                    MadeMove = true;
                    break;
                case PhaseType.Roll:
                    DicePlusConnectionManager.Instance.roll();
                    DicePlusConnectionManager.Instance.roll();
                    break;
            }
        }

        public void OnPhaseChanged(Phase phase)
        {
            State.Phase = phase.Type;
            // Reopens the AI for the new phase; entering an auction also resets the bid tracking
            // and advances the turn counter.
            MadeMove = false;
            if (phase.Type == PhaseType.Auction)
            {
                clearAuctionState();
            }
        }

        public void OnBid(int playerNumber, int sum)
        {
            // Tracks the highest bid seen so far, which waitForAI uses to limit the AI's own bid.
            State.CurrentAuctionBid = sum;
            State.CurrentAuctionWinner = playerNumber;
        }

        public void OnPlayerChanged(int playerNumber)
        {
            MadeMove = false;
        }

        public bool OnMomentoEnlightened()
        {
            return momentoAI.UseMomento();
        }

        private void initCardEvaluator()
        {
            switch (Level)
            {
                case AILevel.Easy:
                    cardEvaluator = new HardCardEvaluator();
                    break;
                case AILevel.Hard:
                    cardEvaluator = new HardCardEvaluator();
                    break;
            }
            cardEvaluator.Init(this);
        }

        private void initMomentoAI()
        {
            momentoAI = new MomentoAI();
            momentoAI.Init(this);
        }

        private void initAuctionAI()
        {
            switch (Level)
            {
                case AILevel.Easy:
                    auctionAI = new EasyAuctionAI();
                    break;
                case AILevel.Hard:
                    auctionAI = new HardAuctionAI();
                    break;
            }
            auctionAI.Init(this);
        }
        /// <summary>
        /// Polls every 0.1 s until the worker thread has finished and the turning player is a CPU
        /// with a visible wallet, then submits the bid. The bid is raised by at most one over the
        /// current bid and never exceeds the AI's money. For example, with a current bid of 3, a
        /// computed bet of 7 and 10 coins, it bids 4; with only 2 coins it bids 2.
        /// </summary>
        System.Collections.IEnumerator waitForAI()
        {
            while (thread.IsAlive || !GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu || !GameManager.instance.CurrentTurn.phase.TurningPlayer.isWalletVisible)
            {
                yield return new WaitForSeconds(.1f);
            }
            if (MadeMove)
            {
                Debug.Log("AI player " + PlayerNumber + "\r\n" + auctionAI.AIDebugString);
                var bet = auctionAI.Bet;
                if (bet > State.CurrentAuctionBid + 1)
                    bet = State.CurrentAuctionBid + 1;
                if (State.Players[PlayerNumber].Money <= bet)
                    bet = State.Players[PlayerNumber].Money;
                AIMovesManager.instance.Bid(bet);
            }
        }

        /// <summary>
        /// Scores every table card by the benefit of taking it, takes the highest, and plays cards
        /// that need a target with a chosen target. Cards whose target cannot be picked fall back
        /// to a plain ChooseCard. The table is expected to hold at least one card, since the top
        /// entry is read directly.
        /// </summary>
        void cardChoiceMove()
        {
            var me = State.Players[PlayerNumber];
            var scored_cards = new List<ScoredCardData>();
            foreach (var card in State.AvailableCards)
            {
                var score = CalculateBenefitForTakingCard(me, card);
                scored_cards.Add(new ScoredCardData { Card = card, Score = score });
            }
            // Descending order by score, so index 0 is the best card.
            scored_cards.Sort((x, y) => y.Score - x.Score);
            var card_to_take = scored_cards[0].Card;
            Debug.Log("I take card "+card_to_take.Type+" "+card_to_take.SwagRoll+" "+card_to_take.Coins);
            switch (card_to_take.Type)
            {
                case CardType.AdditionalWeapon:
                    {
                        var ship = me.GetBestShip(this).Card;
                        AIMovesManager.instance.UseAdditionalWeapon(ship);
                    }
                    break;
                case CardType.Barge:
                    {
                        // Sums the Probability of every opponent ship per color and targets the
                        // color with the largest total; on a tie the first color met keeps it. For
                        // example, rival red ships of 3 and 4 (7) beat a blue total of 5.
                        var color_count = new Dictionary<CardColor, int>();
                        var color_count_list = new List<KeyValuePair<CardColor, int>>();
                        foreach (CardColor color in Enum.GetValues(typeof(CardColor)))
                            color_count.Add(color, 0);
                        foreach (var player in State.Players.Where(pl => pl.Number != PlayerNumber))
                            foreach (var ship in player.Ships)
                                color_count[ship.Color] += ship.Probability;
                        foreach (var pair in color_count)
                        {
                            color_count_list.Add(new KeyValuePair<CardColor, int>(pair.Key, pair.Value));
                        }

                        var maxvalue = color_count_list[0].Value;
                        var maxcolor = color_count_list[0].Key;
                        foreach (var pair in color_count_list)
                        {
                            if (pair.Value > maxvalue)
                            {
                                maxvalue = pair.Value;
                                maxcolor = pair.Key;
                            }
                        }
                        AIMovesManager.instance.UseBarge(maxcolor);
                    }
                    break;
                case CardType.BlackBeard:
                    // With one captain its color is used directly; with none the card is just
                    // taken.
                    if (me.Captains.Count == 1)
                    {
                        AIMovesManager.instance.UseBlackBeard(me.Captains.First().Key);
                    }
                    else if (me.Captains.Count > 1)
                    {
                        // For each of my non-BlackBeard captain colors, scores my ship count minus
                        // the largest count any single opponent holds in that color, then picks
                        // the highest margin. For example, 3 red ships against a best rival's 1
                        // gives 2.
                        var color_count = new Dictionary<CardColor, int>();
                        var color_count_list = new List<KeyValuePair<CardColor, int>>();
                        foreach (var color in me.Captains.Keys)
                        {
                            if (!me.Captains[color].IsBlackBeard)
                            {
                                var count = me.ShipsByColors[color].Count;
                                var maxCount = 0;
                                foreach (var player in State.Players)
                                {
                                    if (player.Number != PlayerNumber && player.ShipsByColors[color].Count > maxCount)
                                        maxCount = player.ShipsByColors[color].Count;
                                }
                                color_count.Add(color, count - maxCount);
                            }
                        }
                        foreach (var pair in color_count)
                        {
                            color_count_list.Add(new KeyValuePair<CardColor, int>(pair.Key, pair.Value));
                        }

                        var maxvalue = color_count_list[0].Value;
                        var maxcolor = color_count_list[0].Key;
                        foreach (var pair in color_count_list)
                        {
                            if (pair.Value > maxvalue)
                            {
                                maxvalue = pair.Value;
                                maxcolor = pair.Key;
                            }
                        }
                        AIMovesManager.instance.UseBlackBeard(maxcolor);
                    }
                    else
                        AIMovesManager.instance.ChooseCard(card_to_take);
                    break;
                case CardType.Boarding:

                    var ship_to_use = GetBestShipForBoarding();
                    if (ship_to_use != null)
                        AIMovesManager.instance.UseBoarding(ship_to_use.Card);
                    else
                        AIMovesManager.instance.ChooseCard(card_to_take);
                    break;
                case CardType.DiceGame:
                    // Orders opponents by money descending, so this picks the opponent with the
                    // most money.
                    var richest = State.Players.Where(p => p.Number != PlayerNumber).OrderByDescending(pl => pl.Money).First();
                    var money_to_bet = 0;
                    // The stake grows with my own money: up to 5 gives 4, up to 7 gives 5, up to
                    // 10 gives 6, up to 15 gives 7, otherwise 8. It is capped at the target's
                    // money, so with 12 coins against a target holding 3 the stake is 3.
                    if (me.Money <= 5)
                        money_to_bet = 4;
                    else if (me.Money <= 7)
                        money_to_bet = 5;
                    else if (me.Money <= 10)
                        money_to_bet = 6;
                    else if (me.Money <= 15)
                        money_to_bet = 7;
                    else
                        money_to_bet = 8;
                    if (richest.Money < money_to_bet)
                        money_to_bet = richest.Money;
                    AIMovesManager.instance.UseDiceGame(richest.Number, money_to_bet);
                    break;
                case CardType.KrakenAttack:
                    var krakenCard = GetBestCardForKraken();
                    if (krakenCard != null)
                        AIMovesManager.instance.UseKrakenAttack(krakenCard.Card);
                    else
                        AIMovesManager.instance.ChooseCard(card_to_take);
                    break;
                case CardType.Virtuoso:
                    if (me.Barges.Count > 0)
                    {
                        var shipsCount = -1;
                        var colorToUse = CardColor.None;
                        foreach (var barge in me.Barges)
                        {
                            if (me.ShipsByColors[barge.Color].Count > shipsCount)
                            {
                                shipsCount = me.ShipsByColors[barge.Color].Count;
                                colorToUse = barge.Color;
                            }
                        }

                        AIMovesManager.instance.UseVirtuoso(colorToUse);
                    }
                    else
                        AIMovesManager.instance.ChooseCard(card_to_take);
                    break;

                default:
                    AIMovesManager.instance.ChooseCard(card_to_take);
                    break;
            }
        }

        public PlayerData GetOpponent()
        {
            // The opponent with the highest Score, excluding this player.
            return State.Players.OrderByDescending(p => p.Score).First(q => q.Number != PlayerNumber);
        }

        public int CalculateBenefitForTakingCard(PlayerData currentPlayer, CardData card)
        {
            return cardEvaluator.CalculateBenefitForTakingCard(currentPlayer, card);
        }

        public int EvaluateCard(PlayerData player, CardData card)
        {
            return cardEvaluator.EvaluateCard(player, card);
        }

        /// <summary>
        /// Looks only at opponent ships whose color this player also owns, and keeps the one with
        /// the highest evaluation. Because maxScore starts at 0, only strictly positive scores
        /// qualify, and null is returned when none do, which makes the caller fall back to taking
        /// the card.
        /// </summary>
        public ScoredCardData GetBestShipForBoarding()
        {
            ScoredCardData selectedCard = null;

            var myAvailableColor = State.Players[PlayerNumber].ShipsByColors.Keys.Where(c => State.Players[PlayerNumber].ShipsByColors[c].Count > 0).ToArray();
            int maxScore = 0;
            foreach (var pl in State.Players)
            {
                if (pl == State.Players[PlayerNumber])
                    continue;
                foreach (var card in pl.Ships)
                {
                    if (!myAvailableColor.Contains(card.Color))
                        continue;
                    var score = EvaluateCard(pl, card);
                    if (score > maxScore)
                    {
                        selectedCard = new ScoredCardData { Card = card, Score = score };
                        maxScore = score;
                    }
                }
            }


            return selectedCard;
        }

        public ScoredCardData GetBestCardForKraken()
        {
            var opponent = GetOpponent();
            // Candidates are the leading opponent's ships plus any barge cards in their special
            // cards; FirstOrDefault yields null when the opponent has neither.
            var allCards = opponent.Ships.Union(opponent.SpecialCards.Where(c => c.Type == CardType.Barge)).ToList();
            return allCards.Select(c => new ScoredCardData { Card = c, Score = EvaluateCard(opponent, c) }).OrderByDescending(s => s.Score).FirstOrDefault();
        }

        /// <summary>
        /// Money and coins on ships are weighted at 36 each, and ship evaluations, captains and
        /// special cards are added on top. For example, 5 money and one ship evaluated at 10
        /// carrying 2 coins gives 180 + 10 + 72 = 262 before captains and special cards.
        /// </summary>
        public int calculatePlayerScore(PlayerData player)
        {
            var score = player.Money * 36;
            foreach (var card in player.Ships)
            {
                score += EvaluateCard(player, card);
                score += 36 * card.Coins;
            }
            score += auctionAI.calculatePlayerScoreForCaptains(player);

            foreach (var card in player.SpecialCards)
            {
                score += EvaluateCard(player, card);
            }
            return score;
        }

        void buildGameState()
        {
            var count = GameManager.instance.playingPlayers;
            // Players are stored in iteration order, while other methods index State.Players by
            // PlayerNumber. This relies on sequentialId matching that position and on Players
            // holding exactly playingPlayers entries.
            var players = new PlayerData[count];
            int i = 0;
            foreach (var pl in GameManager.instance.Players)
            {
                var plyerData = new PlayerData();
                plyerData.Number = pl.sequentialId;
                plyerData.Money = pl.Money;

                foreach (var ship in pl.Ships)
                {
                    plyerData.AddShip(ship.ToStruct());
                }
                foreach (var card in pl.Hand)
                {
                    plyerData.SpecialCards.Add(card.ToStruct());
                }
                foreach (var card in pl.WaitingCards)
                {
                    plyerData.WaitingCards.Add(card.ToStruct());
                }
                foreach (var barge in pl.Barges)
                {
                    plyerData.Barges.Add(barge.ToStruct());
                }
                foreach (var captain in pl.Captains)
                {
                    plyerData.AddCaptain(captain.ToStruct());
                }

                // The score is computed before State.Players is replaced, so it is based on this
                // player's own data.
                plyerData.Score = calculatePlayerScore(plyerData);

                players[i++] = plyerData;
            }
            State.Players = players;

            State.CalculateCaptainRequiredCards();

            // A 4-player game lasts 15 turns, any other count 20; with 4 players at turn 3, 12
            // turns remain.
            var totalTurns = State.Players.Length == 4 ? 15 : 20;
            State.TurnsToEnd = totalTurns - State.CurrentTurn;
        }

        void buildAvailableCards()
        {
            var available = new List<CardData>();
            foreach (var card in GameManager.instance.MainTable.cards)
            {
                available.Add(card.ToStruct());
            }
            State.AvailableCards = available.ToArray();
        }

        void clearAuctionState()
        {
            // A new auction starts with no bids, so the AI treats itself as the current winner at
            // zero.
            State.CurrentAuctionWinner = PlayerNumber;
            State.CurrentAuctionBid = 0;
            State.CurrentTurn++;
        }
        public enum AILevel
        {
            None,
            Easy,
            Hard
        }
    }
}
