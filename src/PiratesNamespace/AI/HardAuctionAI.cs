/*
 * Bidding that weighs its own gain against the opponent's. The bet rises until the opponent would
 * profit more than this player; the opponent is assumed to take the card at his left-seat rank and
 * to get a share of the bet halved per seat. If that bet cannot beat the current bid, it compares
 * passing with bidding one above the bid and raises only in the case tested below.
 */
using UnityEngine;

namespace PiratesNamespace.AI
{
    public class HardAuctionAI : AuctionAI
    {
        public override int calculatePlayerScoreForCaptains(PlayerData player)
        {
            int captainScore = 0;
            foreach (var captain in player.Captains.Values)
            {
                // 3 ships in the color with a BlackBeard captain give 36 * 3 * 2 + 180 = 396, the
                // same formula HardCardEvaluator uses when a ship would win a captain.
                captainScore += 36 * player.ShipsByColors[captain.Color].Count * (captain.IsBlackBeard ? 2 : 1);
                captainScore += 180;
            }
            return captainScore;
        }

        protected override void calculateBestCards()
        {
            myBestCard = playersBenefits[ai.PlayerNumber][0];
            // The index must be below the number of available cards; otherwise the exception lands
            // in AIDebugString through AuctionMove's catch.
            opponentBestCard = playersBenefits[opponent.Number][distanceToMyOpponentByLeft];
        }

        protected override void calculateBet()
        {
            while (true)
            {
                var benifitForBestCard = myBestCard.Score - Bet * 36;
                // My card 200, opponent's card 100, distance 1: at Bet 2 it is 128 against 100 +
                // 36 * (2 / 2) = 136, so the loop stops and Bet falls back to 1.
                var opponentBenifit = opponentBestCard.Score + 36 * (Bet / (1 << distanceToMyOpponentByRight));
                AIDebugString += "if I bet " + Bet + " ducates, my benefit for best card would be " + benifitForBestCard + " and my opponent benefit would be " + opponentBenifit + " (opponent will get " + (Bet / (1 << distanceToMyOpponentByRight)) + " ducates)\r\n";
                if (opponentBenifit > benifitForBestCard)//if opponent would get better benifit then me
                {
                    Bet--;
                    AIDebugString += "Current bid is " + ai.State.CurrentAuctionBid + "\r\n";
                    // If Bet is not above the current bid, this player cannot outbid, and unless
                    // raised below Bet stays at or under the bid, which the debug text reports as
                    // passing.
                    if (ai.State.CurrentAuctionBid >= Bet)//I will lose my turn because i cannot make effective bet
                    {
                        AIDebugString += "I would get my card as a " + distanceToWinnerByHisLeft + " player\r\n";
                        benifitForBestCard = playersBenefits[ai.PlayerNumber][distanceToWinnerByHisLeft].Score + 36 * (ai.State.CurrentAuctionBid / (1 << distanceToWinnerByHisRight));
                        opponentBenifit = playersBenefits[opponent.Number][distanceFromOpponentToWinnerByWinnersLeft].Score + 36 * (ai.State.CurrentAuctionBid / (1 << distanceFromOpponentToWinnerByWinnersRight));
                        AIDebugString += "so I will take worse card, but therefore gain " + ai.State.CurrentAuctionBid / (1 << distanceToWinnerByHisRight) + " money and get " + benifitForBestCard + " points\r\n";
                        int passedMyBenifit = playersBenefits[ai.PlayerNumber][0].Score - 36 * (ai.State.CurrentAuctionBid + 1);
                        // Here the multiplication comes before the division: with bid + 1 = 3 and
                        // distance 1 the share is 108 / 2 = 54.
                        int passedOpponentBenifit = playersBenefits[opponent.Number][distanceToMyOpponentByLeft].Score + 36 * (ai.State.CurrentAuctionBid + 1) / (1 << distanceToMyOpponentByRight);
                        // Raises only when overbidding keeps a non-negative gain, passing leaves
                        // this player behind the opponent, and overbidding would also trail the
                        // opponent.
                        if (passedMyBenifit >= 0 && benifitForBestCard < opponentBenifit && passedMyBenifit < passedOpponentBenifit)
                        {
                            AIDebugString += "this means that I must change my bet to better\r\n";
                            Bet = ai.State.CurrentAuctionBid + 1;
                        }
                        else
                        {
                            AIDebugString += "so i choose to pass\r\n";
                        }
                    }
                    break;
                }
                Bet++;
            }
        }
    }
}
