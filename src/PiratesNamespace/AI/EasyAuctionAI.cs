/*
 * Simple bidding: each player is assumed to take his top-ranked card. The bet is the largest
 * number of ducats, at 36 points each, that still leaves the best card worth more than its price.
 * Captains add nothing to the score.
 */
using UnityEngine;

namespace PiratesNamespace.AI
{
    public class EasyAuctionAI : AuctionAI
    {
        public override int calculatePlayerScoreForCaptains(PlayerData player)
        {
            return 0;
        }

        protected override void calculateBestCards()
        {
            myBestCard = playersBenefits[ai.PlayerNumber][0];
            opponentBestCard = playersBenefits[opponent.Number][0];
        }

        protected override void calculateBet()
        {
            while (true)
            {
                var benifitForBestCard = myBestCard.Score - Bet * 36;
                AIDebugString += "if I bet " + Bet + " ducates, my benefit for best card would be " + benifitForBestCard + "\r\n";
                // For a card worth 100, Bet 3 gives -8, so it steps back to 2; a card worth 0 or
                // less yields -1.
                if (benifitForBestCard <= 0)
                {
                    Bet--;
                    break;
                }
                Bet++;
            }
        }
    }
}
