/*
 * Gives each card a point value for a player: ships are worth their per-turn score over the
 * remaining turns plus 36 per coin, and most special cards a fixed amount.
 * CalculateBenefitForTakingCard adds 36 for a ship in a color where the player already has a
 * captain, and otherwise passes EvaluateCard through.
 */
using System;
using UnityEngine;
namespace PiratesNamespace.AI
{
    public class EasyCardEvaluator : CardEvaluator
    {
        public override int EvaluateCard(PlayerData player, CardData card)
        {
            switch (card.Type)
            {
                case CardType.Ship:
                    {
                        // BaseScore 2, 5 turns left and 1 coin give 2 * 5 + 36 = 46.
                        return card.BaseScore * ai.State.TurnsToEnd + 36 * card.Coins;
                    }
                case CardType.AdditionalWeapon:
                    {
                        // When the player has no ships, GetBestShip reports Score -1.
                        return player.GetBestShip(ai).Score;
                    }
                case CardType.Barge:
                    {
                        return 0;//captains calculated elsewhere
                    }
                case CardType.BlackBeard:
                    {
                        return 144;
                    }
                case CardType.Boarding:
                    {
                        // ?. and ?? turn a missing target into 0.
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
                        return 2 * 180;
                    }
                case CardType.KrakenAttack:
                    {
                        return ai.GetBestCardForKraken()?.Score ?? 0;
                    }
                case CardType.Momento:
                    {
                        return 108;
                    }
                case CardType.StrongAnkles:
                    {
                        return 0;
                    }
                case CardType.Virtuoso:
                    {
                        // 36 per barge held, so 3 barges give 108.
                        return 36 * player.Barges.Count;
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
                            benifit += 36;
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
