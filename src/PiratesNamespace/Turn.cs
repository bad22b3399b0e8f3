/*
 * Holds one game turn and moves it through its phases. The constructor picks the starting phase,
 * and nextPhaseSequence advances FirstPlayerChoice to Auction, Auction to CardChoice and
 * CardChoice to Roll. Auction and card-choice input is passed to the current phase only when that
 * phase has the matching type.
 */
using UnityEngine;

namespace PiratesNamespace
{
    public class Turn
    {
        public Player auctionWinner;
        private Phase _phase;
        public Player strongAnklesPlayer;
        public bool last;

        public Turn(Player turningPlayer, bool firstTime)
        {
            GameManager.getInstance().info("New turn begins");
            GameManager.instance.Auction.phase = null;

            // On a first turn with a DicePlus connected, the game starts with the shake-off that
            // picks the first player. Otherwise the turn starts straight at the auction.
            if (firstTime && GameManager.instance.DicePlusManager.hasDicePlus)
                phase = new FirstPlayerChoicePhase(turningPlayer);
            else
                phase = new AuctionPhase(turningPlayer, firstTime);
        }

        public Phase phase
        {
            get { return _phase; }
            // Every assignment, including the constructor's, notifies each CPU player so it can
            // react to the new phase.
            set
            {
                _phase = value;
                foreach (Player p in GameManager.instance.Players)
                {
                    if (p.isCpu)
                        p.OnPhaseChanged(this);
                }
            }
        }

        public ActionSequence nextPhaseSequence()
        {
            ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
            SimpleAction action = new SimpleAction();
            action.action += () =>
            {
                // The type check happens when the action plays. From a RollPhase no branch
                // matches, so the current phase is kept and its initSequence is queued again.
                if (phase is FirstPlayerChoicePhase)
                {
                    GameManager.getInstance().info("Auction phase begins");
                    // The auction gets firstTime true, just as the constructor would have passed
                    // it.
                    phase = new AuctionPhase(((FirstPlayerChoicePhase)phase).winner, true);
                }
                else if (phase is AuctionPhase)
                {
                    GameManager.getInstance().info("Card choice phase begins");
                    phase = new CardChoicePhase(auctionWinner, strongAnklesPlayer);
                }
                else if (phase is CardChoicePhase)
                {
                    GameManager.getInstance().info("Dice roll phase begins");
                    phase = new RollPhase();
                }
                seq.AddAsNext(phase.initSequence());
            };
            seq.Add(action);
            return seq;
        }

        /// <summary>
        /// Bids and passes made outside an AuctionPhase are ignored.
        /// </summary>
        public void bid(int amount)
        {
            if (phase is AuctionPhase)
                ((AuctionPhase)phase).bid(amount);
        }

        public void passBid()
        {
            if (phase is AuctionPhase)
                ((AuctionPhase)phase).passBid();
        }

        public void setStrongAnklesPlayer(Player p)
        {
            // The player is stored in any phase and passed into CardChoicePhase when that phase is
            // created, so a player set before or during card choice reaches it either way.
            strongAnklesPlayer = p;
            if (phase is CardChoicePhase)
                ((CardChoicePhase)phase).strongAnkles(p);
        }
    }
}
