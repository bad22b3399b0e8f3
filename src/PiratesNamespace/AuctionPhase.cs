/*
 * Runs one auction round as a chain of action sequences. The constructor seats every player in
 * playersOrder and makes the given player both the first to act and the default winner.
 * initSequence animates the table into auction mode and prompts that player. After that, each bid
 * or pass hands the turn to the left neighbour through changePlayer, and passing players drop out
 * of playersOrder until bid or passBid calls endAuction. endAuction refunds the losers and chains
 * payForAuction and the turn's next phase, while currentPrice, currentWinner and TurningPlayer are
 * rewritten at each step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PiratesNamespace {
    public class AuctionPhase : Phase {

        public int currentPrice;

        /// <summary>
        /// Starts as the opening player. If everyone passes without bidding, endAuction therefore
        /// awards the auction to that player at price 0.
        /// </summary>
        public Player currentWinner;

        public bool firstTime = false;

        /// <summary>
        /// playersOrder is refilled with every player here, because getLeftPlayer and the pass
        /// rules depend on all players being present when bidding opens.
        /// </summary>
        public AuctionPhase(Player turningPlayer, bool firstTime) {

            TurningPlayer = turningPlayer;

            GameManager.instance.changeActivePlayer(turningPlayer);

            currentWinner = turningPlayer;

            this.firstTime = firstTime;

            renewPlayersOrder();

            CardPlacesPulse.instance.CardsPulse(false);

        }

        public override PhaseType Type {
            get {
                return PhaseType.Auction;
            }
        }

        /// <summary>
        /// Steps run in the order they are added. The swap steps call AddAsNext while they are
        /// running, so their animation is queued directly after them and is given seq as its
        /// parentSequence. The swap back to the main deck happens only when the auction object is
        /// not already the main deck.
        /// </summary>
        public override ActionSequence initSequence() {
            var seq = GameManager.getInstance().Builder.buildActionSequence();

            var swapBackToDeck = new SimpleAction();
            swapBackToDeck.action += () => {
                if (GameManager.getInstance().Auction.gameObject != GameManager.getInstance().MainDeck) {
                    var swapBack = new ITweenAction();
                    swapBack.action += () => { CenterSwapAnimation.instance.parentSequence = seq; 
                        CenterSwapAnimation.instance.StartCoroutine(CenterSwapAnimation.instance.Swap(GameManager.getInstance().MainDeck.gameObject, true)); };
                    seq.AddAsNext(swapBack);
                }
            };
            seq.Add(swapBackToDeck);

            var showTurnsLeft = new ITweenAction();
            showTurnsLeft.action += () => {
                TurnsLeftAnim.instance.parentSequence = seq;
                TurnsLeftAnim.instance.ShowTurnsLeft();
            };
            seq.Add(showTurnsLeft);

            var shuffle = new ITweenAction();
            shuffle.action += () => { Shuffle.instance.firstCards = firstTime;
                // The shuffle receives the player count and, through firstCards, the firstTime
                // flag.
                Shuffle.instance.parentSequence = seq; Shuffle.instance.ShuffleCards(GameManager.getInstance().Players.Count); };
            seq.Add(shuffle);

            var initAuction = new SimpleAction();
            // Before bidding opens, each player's wallet display and ActualAmount are reset to
            // their current Money.
            initAuction.action += () => { GameManager.getInstance().Auction.init(this);
            foreach (var player in playersOrder) {
                player.Wallet.refresh(player.Money);
                player.ActualAmount = player.Money;
            }
            };
            seq.Add(initAuction);

            var swapToAuction = new SimpleAction();
            swapToAuction.action += () => {
                var swap = new ITweenAction();
                swap.action += () => { CenterSwapAnimation.instance.parentSequence = seq;
                CenterSwapAnimation.instance.StartCoroutine(CenterSwapAnimation.instance.Swap(GameManager.getInstance().Auction.gameObject, true)); };
                seq.AddAsNext(swap);
            };

            seq.Add(swapToAuction);

            var allowPreview = new SimpleAction();
            allowPreview.action += () => {
                CardInteractions.isPreviewAllowed = true;
                CaptainInteractions.isPreviewAllowed = true;
                FleetStackInteractions.canTap = true;
            };
            seq.Add(allowPreview);
            

            var startBidding = new SimpleAction();
            startBidding.action += () => { GameManager.getInstance().Auction.isActive = true;
            TurningPlayer.Enlighter.ChangeAlpha(0.6f,0);
            TurningPlayer.Wallet.refresh(TurningPlayer.Money);
            // A human who cannot beat currentPrice (Money not above it) is passed automatically:
            // their amount is cleared, their controller shows the passed material, and passBid
            // runs. A CPU player is always shown the wallet and left to decide.
            if (TurningPlayer.Money > currentPrice || TurningPlayer.isCpu) {
            seq.AddAsNext(TurningPlayer.showWalletAction());
                if (!TurningPlayer.isCpu) {
                    TurningPlayer.say("DRAG_COIN", 5.0f);
                    if (firstTime) {
                        TurningPlayer.Wallet.animateDragCoin(5.0f);
                    }
                }
            }
            else {
            var pass = new SimpleAction();
            pass.action += () => { GameManager.instance.Auction.clearAmount(TurningPlayer); GameManager.instance.Auction.Controllers[TurningPlayer.id].renderer.material = GameManager.instance.Auction.passed;passBid(); };

            seq.AddAsNext(pass);
            }
            };
            seq.Add(startBidding);

            

            return seq;
        }

        /// <summary>
        /// The bid must be strictly above currentPrice and no more than Money plus CurrentBid,
        /// since coins already staked count toward it. For example, with Money 8, CurrentBid 5 and
        /// price 10, a bid of 13 is accepted and 14 is rejected. A rejected bid only prints a
        /// message and leaves the turn where it is.
        /// </summary>
        public void bid(int amount) {
            if (amount > currentPrice) {
                if (amount <= TurningPlayer.Money + TurningPlayer.CurrentBid) {
                    GameManager.getInstance().info("Player " + TurningPlayer.id + " bids for " + amount);
                    currentPrice = amount;
                    currentWinner = TurningPlayer;
                    SoundsManager.Instance.PlaySound(SoundsManager.SoundName.ACCEPT_BID);
                    GameManager.instance.Auction.Labels[currentWinner.id].text = currentPrice.ToString();
                    foreach (var player in GameManager.instance.Players) {
                        if (player.isCpu) player.OnBid(currentWinner, currentPrice);
                    }

                    // A bid from the last remaining player ends the auction at once. Otherwise the
                    // bidder stays in playersOrder and the turn moves left.
                    if (playersOrder.Count == 1) {
			             endAuction();
		            } else {
                        changePlayer(false);
                    }

                } else {
                    GameManager.getInstance().infoError("You don't have as much money!");
                }
            } else {
                GameManager.getInstance().info("You must bid more than " + currentPrice + "!");
            }
        }

        /// <summary>
        /// Ignored once the turn already has an auction winner. The passer is removed and the turn
        /// moves on while more than two players remain, or while more than one remains and nobody
        /// has bid; otherwise the auction ends. With two left at price 10, a pass makes the other
        /// player the winner. With two left at price 0, the passer is dropped and the last player
        /// may still bid or pass.
        /// </summary>
        public void passBid() {
            if (GameManager.getInstance().CurrentTurn.auctionWinner == null) {
                GameManager.getInstance().info("Player " + TurningPlayer.id + " passes ");
                if ((playersOrder.Count > 1 && currentPrice == 0) || (playersOrder.Count > 2)) {
                    changePlayer(true);
                    SoundsManager.Instance.PlaySound(SoundsManager.SoundName.AUCTION_PASS);
                } 
                else {
                    endAuction();
                }
            }
        }
       

        /// <summary>
        /// Hides every visible wallet and then advances the turn. While the game is paused, the
        /// sequence is stored in pausedSequences instead of being played.
        /// </summary>
        void changePlayer(bool removePlayer ) {
            var changePlayerSequence = GameManager.getInstance().Builder.buildActionSequence();
            foreach (var player in GameManager.getInstance().Players) {
                if (player.isWalletVisible) {
                    changePlayerSequence.Add(player.hideWalletAction());// hide others players wallet
                }
            }

            var nextPlayer = new SimpleAction();
            nextPlayer.action += () =>
            {
                var lastPlayer = TurningPlayer;
                // The next player is found before lastPlayer is removed, because getLeftPlayer
                // needs lastPlayer's index in playersOrder.
                TurningPlayer = getLeftPlayer(TurningPlayer);
                GameManager.getInstance().changeActivePlayer(TurningPlayer);

                if (removePlayer) {
                    playersOrder.Remove(lastPlayer);
                }

                lastPlayer.Enlighter.ChangeAlpha(0f,0f);
                TurningPlayer.Enlighter.ChangeAlpha(0.6f,0f);

                // Money plus CurrentBid is the most this player could offer. A player who cannot
                // exceed currentPrice is passed automatically, and that pass can chain into
                // further passes through passBid.
                if (TurningPlayer.Money + TurningPlayer.CurrentBid > currentPrice) {
                    var promptBid = new SimpleAction();
                    promptBid.action += () => {
                        if (!TurningPlayer.isCpu) {
                            TurningPlayer.say("DRAG_COIN", 5.0f);
                            GameManager.instance.Auction.refreshFingerGestures();
                            // The drag-coin hint animates only in the first auction, and only
                            // while this player's label text is still empty.
                            if (firstTime && "".Equals(GameManager.instance.Auction.Labels[TurningPlayer.id].text)) {
                                TurningPlayer.Wallet.animateDragCoin(5.0f);
                            }
                        }
                    };
                    changePlayerSequence.AddAsNext(promptBid);
                    changePlayerSequence.AddAsNext(TurningPlayer.showWalletAction()); 
                }
                else {
                    var pass = new SimpleAction();
                    pass.action += () => { GameManager.instance.Auction.clearAmount(TurningPlayer); GameManager.instance.Auction.Controllers[TurningPlayer.id].renderer.material = GameManager.instance.Auction.passed;passBid(); };
                    changePlayerSequence.AddAsNext(pass);
                }
            };
            changePlayerSequence.Add(nextPlayer);
            if (!GameManager.instance.isPause) {
                changePlayerSequence.Play();
            } else {
                GameManager.instance.pausedSequences.Add(changePlayerSequence);
            }
        }

        /// <summary>
        /// Records the winner and closes bidding, then builds one sequence that hides all wallets,
        /// refunds the losers, charges the winner and starts the next phase.
        /// </summary>
        void endAuction() {
            GameManager.getInstance().info("Player " + currentWinner.id + " wins the auction for " + currentPrice);
            GameManager.getInstance().CurrentTurn.auctionWinner = currentWinner;
            GameManager.getInstance().Auction.isActive = false;
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.AUCTION_WIN);
            var seq = GameManager.getInstance().Builder.buildActionSequence();

            //giving away money to players who did not win

            int maxBid = 0;
            bool refundQueued = false;
            
            foreach (var player in GameManager.getInstance().Players) {
                player.Enlighter.ChangeAlpha(0f,0f);
                seq.Add(player.hideWalletAction());// hide others players wallet
                // Counts a stake as coins of 10, 5 and 1. For example, 27 gives 2 + 1 + 2 = 5
                // coins, and maxBid keeps the largest such count among the losers.
                var bid = player.CurrentBid / 10 + player.CurrentBid % 10 / 5 + player.CurrentBid % 10 % 5;
                if (bid > maxBid && player != currentWinner) {
                    maxBid = bid;
                }
            }

            foreach (var player in GameManager.getInstance().Players) {
                if (player != currentWinner) {
                    var bid = player.CurrentBid / 10 + player.CurrentBid % 10 / 5 + player.CurrentBid % 10 % 5;
                    // Only the first loser with the largest coin count has the refund animation
                    // placed in the sequence, so the sequence waits on that one. Every other
                    // refund animates without holding the sequence.
                    if (bid == maxBid && !refundQueued) {
                        seq.Add(player.giveMoneySequenceAnimationOnly(GameManager.getInstance().Auction.gameObject, player.CurrentBid));
                        refundQueued = true;
                    } else {
                        player.giveMoneyAnimationOnly(GameManager.getInstance().Auction.gameObject, player.CurrentBid);
                    }
                    // The refund is added to both Money and Points, and the stake is then zeroed.
                    player.Money += player.CurrentBid;
                    player.Points += player.CurrentBid;
                    player.CurrentBid = 0;
                } 
            }

            seq.Add(payForAuction(currentWinner, currentPrice));
            seq.Add(GameManager.getInstance().CurrentTurn.nextPhaseSequence());
            seq.Play();
        }

        /// <summary>
        /// Restores the full playersOrder first, since passers were removed during bidding. The
        /// winner's right neighbour receives the whole price from the auction object. Each
        /// following player to the right is then paid half of the previous payment by the one
        /// before, rounded down, until the chain reaches the winner or the amount hits 0. With
        /// three players at price 20, the neighbour gets 20 and passes 10 to the next player, who
        /// is left owing 5.
        /// </summary>
        ActionSequence payForAuction(Player p, int amount) {
            renewPlayersOrder();
            var giveMoneySequence = GameManager.getInstance().Builder.buildActionSequence();
            giveMoneySequence.Add(getRightPlayer(p).giveMoneySequence(GameManager.instance.Auction.gameObject, amount));
            // The winner's stake is zeroed with no refund, unlike the losers' stakes in
            // endAuction.
            p.CurrentBid = 0;

            amount /= 2;
            var payer = getRightPlayer(p);
            var payee = getRightPlayer(payer);
            while (payee != p && amount != 0) {
                giveMoneySequence.Add(payer.payPlayerSequence(amount, payee));
                amount /= 2;
                payer = payee;
                payee = getRightPlayer(payer);
            }
            // A remainder left when the chain reaches the winner goes to the bank only when there
            // are fewer than four players, and the centre view is then swapped back. Three players
            // at 20 send 5 to the bank, while four players at 20 leave 2 unpaid.
            if (amount != 0) {
                if (GameManager.instance.Players.Count < 4) {
                    giveMoneySequence.Add(payer.payBankSequence(amount, true));
                    var endSeq = new SimpleAction();
                    endSeq.action += () => { var swapBack = new ITweenAction();
                    swapBack.action += () => { 
                        CenterSwapAnimation.instance.parentSequence = giveMoneySequence;
                        CenterSwapAnimation.instance.StartCoroutine(CenterSwapAnimation.instance.Swap(null, true));
                    };
                    giveMoneySequence.AddAsNext(swapBack); };
                    giveMoneySequence.Add(endSeq);  
                }                
            } 

            return giveMoneySequence;
        }
         

        //Players processing
        public override void processDrop(Card c, DropHandler d) {
            // During the auction, only a StrongAnkles card dropped on the Table has an effect; it
            // is played immediately for its owner.
            GameManager.getInstance().debug("Processing drop " + c + " onto " + d);
            if (c is StrongAnkles && d is Table) {
                var seq = GameManager.getInstance().Builder.buildActionSequence();
                seq.Add(((StrongAnkles)c).playSequence(c.owner,d));
                seq.Play();
            }
        }
    }
}
