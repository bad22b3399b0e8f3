/*
 * Values cards like the easy evaluator but uses more of the player's situation. Wrecked ships lose
 * 2 points per remaining turn, BlackBeard and Virtuoso scale with what the player already holds,
 * and Momento is worth the coins of the best ship. For ships, CalculateBenefitForTakingCard also
 * counts the captain that taking the ship would win, read from State.CaptainRequiredCards, so
 * GameState.CalculateCaptainRequiredCards must have run first.
 */
using System;
using System.Linq;
using UnityEngine;
namespace PiratesNamespace.AI
{
    public class HardCardEvaluator : CardEvaluator
    {
        public override int EvaluateCard(PlayerData player, CardData card)
        {
            switch (card.Type)
            {
                case CardType.Ship:
                    {
                        var value = card.BaseScore * ai.State.TurnsToEnd + 36 * card.Coins;
                        if (card.IsWreck)
                            value -= 2 * ai.State.TurnsToEnd;
                        return value;
                    }
                case CardType.AdditionalWeapon:
                    {
                        return player.GetBestShip(ai).Score;
                    }
                case CardType.Barge:
                    {
                        return 0;//captains calculated elsewhere
                    }
                case CardType.BlackBeard:
                    {
                        // Doubles the ship value of the largest captained color: 2 red ships with
                        // a red captain give 2 * 36 * 2 = 144; no captains gives 0.
                        if (player.Captains.Count > 0)//evaluated same as additional weapon for ship with max count
                        {
                            var maxCount = 0;
                            foreach (var currentCaptain in player.Captains.Values)
                            {
                                if (player.ShipsByColors[currentCaptain.Color].Count > maxCount)
                                    maxCount = player.ShipsByColors[currentCaptain.Color].Count;
                            }
                            return maxCount * 36 * 2;
                        }
                        return 0;
                    }
                case CardType.Boarding:
                    {
                        return ai.GetBestShipForBoarding()?.Score ?? 0;
                    }
                case CardType.CrewRiot:
                    {
                        return 144;
                    }
                case CardType.DiceGame:
                    {
                        return 126;
                    }
                case CardType.EasySwag:
                    {
                        return 360;
                    }
                case CardType.KrakenAttack:
                    {
                        return ai.GetBestCardForKraken()?.Score ?? 0;
                    }
                case CardType.Momento:
                    {
                        var bestShip = player.GetBestShip(ai).Card;
                        // GetBestShip leaves Card null when the player has no ships, hence the
                        // check.
                        return bestShip == null ? 0 : 36 * bestShip.Coins;
                    }
                case CardType.StrongAnkles:
                    {
                        return 0;
                    }
                case CardType.Virtuoso:
                    {
                        if (player.Barges.Count > 0)
                        {
                            int maxBargeEvaluation = 0;
                            foreach (var currentBarge in player.Barges)
                            {
                                // The best barge evaluation is doubled; the result is 0 when no
                                // barge scores above 0.
                                int currentBargeEvaluation = EvaluateCard(player, currentBarge);
                                if (currentBargeEvaluation > maxBargeEvaluation)
                                {
                                    maxBargeEvaluation = currentBargeEvaluation;
                                }
                            }
                            return maxBargeEvaluation * 2;
                        }
                        return 0;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }
        public override int CalculateBenefitForTakingCard(PlayerData currentPlayer, CardData card)
        {
            int benifit = 0;
            switch (card.Type)
            {
                case CardType.Ship:
                    {
                        benifit += EvaluateCard(currentPlayer, card);
                        if (currentPlayer.Captains.ContainsKey(card.Color))
                        {
                            // A captain of this color is already held, so the extra ship adds a
                            // flat 36.
                            benifit += 36;
                        }
                        else if (ai.State.CaptainRequiredCards[card.Color] <= currentPlayer.ShipsByColors[card.Color].Count + 1)
                        {
                            // Taking the ship meets the requirement: with 3 required and 2 held
                            // this adds 180 + 36 * 3 = 288, or 396 if a BlackBeard waits among
                            // WaitingCards.
                            bool hasBlackBeardInWaitingCards = currentPlayer.WaitingCards.Any(c => c.Type == CardType.BlackBeard);
                            benifit += (hasBlackBeardInWaitingCards ? 2 : 1) * 36 * (currentPlayer.ShipsByColors[card.Color].Count + 1);
                            benifit += 180;
                        }
                        break;
                    }
                default:
                    {
                        return EvaluateCard(currentPlayer, card);
                    }
            }
            return benifit;
        }
    }
}
