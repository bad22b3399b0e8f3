/*
 * Lets each player in turn take one card from the table, starting with the auction winner and
 * moving left through playersOrder. The constructor fixes that order, placing a StrongAnkles
 * player just ahead of the winner, and makes every table card draggable. initSequence hides
 * wallets and may expose StrongAnkles cards, and each drop then goes through processDrop to a
 * ship, hand, waiting or instant path. Each path ends by moving to the next player, or by starting
 * the turn's next phase once the table is empty, but the shared waitingForSpecial flag holds that
 * step back while a special card still needs a choice.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PiratesNamespace {
    public class CardChoicePhase : Phase {

        /// <summary>
        /// Set when a human's StrongAnkles is exposed in initSequence, and cleared when
        /// changePlayerSequence hides it again.
        /// </summary>
        private bool exposedStrongAnkles;

        public CardChoicePhase(Player auctionWinner, Player strongAnklesPlayer) {
            renewPlayersOrder();
            CardPlacesPulse.instance.CardsPulse(true);
            TurningPlayer = auctionWinner;
            if (strongAnklesPlayer != null) {
                strongAnkles(strongAnklesPlayer);
            }
            
            var cards = GameManager.getInstance().MainTable.cards;
            // Each table card gets drag support and a kinematic Rigidbody with gravity turned off.
            foreach (var c in cards) {
                c.gameObject.AddComponent<CardDragNDrop>();
                c.gameObject.AddComponent<Rigidbody>();
                c.GetComponent<Rigidbody>().useGravity = false;
                c.GetComponent<Rigidbody>().isKinematic = true;
            }
            TurningPlayer.Enlighter.ChangeAlpha(0.6f,0f);
            
        }
        
        public override PhaseType Type {
            get {
                return PhaseType.CardChoice;
            }
        }


        public override ActionSequence initSequence() {
            var cardChoice = GameManager.getInstance().Builder.buildActionSequence();
            
            var swapCenter = new SimpleAction();
            swapCenter.action += () => { var swap = new ITweenAction();
            swap.action += () =>{ CenterSwapAnimation.instance.parentSequence = cardChoice;
                CenterSwapAnimation.instance.StartCoroutine(CenterSwapAnimation.instance.Swap(null, true));
            };
             cardChoice.AddAsNext(swap); };
            cardChoice.Add(swapCenter);

            //checking for strong ankles

            foreach (Player p in playersOrder) {
                
                    cardChoice.Add(p.hideWalletAction());//hide player wallet

                    foreach (Card c in p.Hand) {// if player has an exposed StrongAnkles
                        // Only players who are neither the picker nor the next picker (the
                        // picker's left neighbour) are considered for StrongAnkles. The first
                        // human found has the card exposed and the method returns immediately, so
                        // later players get no hide-wallet step and the DRAG_CARD prompt is never
                        // added. CPU holders are notified instead, and the loop continues.
                        if (p != TurningPlayer && p != getLeftPlayer(TurningPlayer) && c is StrongAnkles) {
                            if (!p.isCpu)
                            {
                                cardChoice.Add(p.Fleet.SpecialsStack.GetComponent<FleetStackInteractions>().ExposePlayableCardSequence(c)); // show StrongAnkles
                                exposedStrongAnkles = true;
                                return cardChoice; // stops
                            }
                            else {
                                var cpu = new SimpleAction();
                                cpu.action += () => { p.OnStrongAnklesEnlightened(); };
                                cardChoice.Add(cpu);
                            }
                        }
                    }
                    // changePlayerSequence runs while the sequence is being built, not when it
                    // plays, and it is skipped if the early return above fires first.
                    if (p == TurningPlayer) {
                        GameManager.instance.changeActivePlayer(p);
                    }
                    
                
            }
            var askForCard = new SimpleAction();
            askForCard.action += () => { if(!TurningPlayer.isCpu) TurningPlayer.say("DRAG_CARD", 5.0f); };
            cardChoice.Add(askForCard);

            return cardChoice;
        }

        //Drag and Drop handling
        public override void processDrop(Card c, DropHandler d) {
            // Checks run in a fixed order and the first match wins. A StrongAnkles or Momento
            // dropped on the Table is played at once, and a waiting special card is resolved while
            // waitingForSpecial is set. Otherwise, owned cards are ignored, as is any drop made
            // while a special card is active or awaited.
            GameManager.getInstance().debug("Processing drop " + c + " onto " + d);

            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.CARD_DOWN_ON_STACK);

            if (c is StrongAnkles || c is Momento) { //special card from hand
                if (d is Table) {
                    TurningPlayer.dontSay();
                    var seq = GameManager.getInstance().Builder.buildActionSequence();
                    seq.Add(((SpecialCard)c).playSequence(c.owner, d));
                    seq.Play();
                    return;
                }
            }
            if (c is SpecialCard && ((SpecialCard)c).isWaiting && waitingForSpecial) {//special card from stack
                TurningPlayer.dontSay();
                processWaitingCardFromHandChoice((SpecialCard)c,d);
                return;
            }
            if (c.owner != null) {
                return;
            }
            if (GameManager.getInstance().SpecialCards.specialCardActive != null) {
                return;
            }
            if (waitingForSpecial) {
                return;
            }

            TurningPlayer.dontSay();

            // Every other table card is disabled here, and only changePlayerSequence turns them
            // back on.
            foreach (Card card in GameManager.instance.MainTable.cards) {// disable main cards interactions
                if (c != card) {
                    card.GetComponent<CardDragNDrop>().enabled = false;
                }
            }

            // A Ship counts only when dropped on the picker's own fleet. A non-instant special
            // goes to the hand. An instant special goes to waiting when it has no playable target;
            // otherwise it is played, and the phase freezes afterward if the card needs a choice.
            if (c is Ship && d == TurningPlayer.Fleet) {
                processShipChoice((Ship)c);
            }
            else if (c is SpecialCard) {
                SpecialCard sc = (SpecialCard)c;
                if (!sc.isInstant) {//------cards added to hand
                    processHandChoice(sc);
                } else {
                    if (sc.playableHandlers(TurningPlayer).Count == 0) {// if none of the special card target can be played
                        processWaitingCardChoice(sc);
                    } else if (sc.isInstant && !sc.requiresChoice) {//instant special cards with no choice required 
                        processInstantChoice(sc,d);
                    } else if (sc.isInstant && sc.requiresChoice) {//instant special cards with choice required
                        processInstantChoiceAndFreeze(sc,d);
                    } 
                }
            }

        }

        /// <summary>
        /// Plays the card and then sets waitingForSpecial, so the turn stays with this player until
        /// SpecialPlayedSequence or a waiting-card play clears the flag.
        /// </summary>
        void processInstantChoiceAndFreeze(SpecialCard sc, DropHandler d) {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            var choice = new SimpleAction();
            choice.action += () => { GameManager.getInstance().MainTable.cards.Remove(sc); };
            seq.Add(choice);
            seq.Add(sc.playSequence(TurningPlayer,d));
            var wait = new SimpleAction();
            wait.action += () => { setWaitingForSpecial(); };
            seq.Add(wait);
            seq.Play();
        }

        void processInstantChoice(SpecialCard sc, DropHandler d) {
            processSimpleChoice(sc, sc.playSequence(TurningPlayer,d));
        }

        void processWaitingCardChoice(SpecialCard sc) {
            processSimpleChoice(sc, TurningPlayer.giveCardToWaitingSequence(sc));
        }

        void processHandChoice(SpecialCard sc) {
            processSimpleChoice(sc, TurningPlayer.giveCardToHandSequence(sc));
        }

        void processShipChoice(Ship s) {
            processSimpleChoice(s,TurningPlayer.giveShipSequence(s));
        }

        /// <summary>
        /// Shared ending for the ship, hand, waiting and instant paths. The card leaves the table
        /// list, the given choice sequence plays, and only then is the next step decided, so a
        /// waitingForSpecial set during the choice stops the turn from moving on.
        /// </summary>
        void processSimpleChoice(Card c,ActionSequence choice) {
           
            var cardChoiceSequence = GameManager.getInstance().Builder.buildActionSequence();

            var takeFromTable = new SimpleAction();
            takeFromTable.action += () => { GameManager.getInstance().MainTable.cards.Remove(c); 
            GameManager.getInstance().debug("Player " + TurningPlayer + " chooses " + c + " !"); };
            cardChoiceSequence.Add(takeFromTable);

            cardChoiceSequence.Add(choice);

            var nextStep = new SimpleAction();
            // An empty table ends the phase; otherwise the turn passes to the left.
            nextStep.action += () => { if (c != null) UnityEngine.Object.Destroy(c.GetComponent<CardDragNDrop>()); //remove dnd ability
                    if (!waitingForSpecial) {// if player were not in the middle on invoking a special card
                        if (GameManager.getInstance().MainTable.cards.Count == 0) {
                            cardChoiceSequence.AddAsNext(GameManager.getInstance().CurrentTurn.nextPhaseSequence());
                        }
                        else {
                        cardChoiceSequence.AddAsNext(changePlayerSequence());
                        }
                    }
                };
            cardChoiceSequence.Add(nextStep);

            cardChoiceSequence.Play();
        }

       
        /// <summary>
        /// Takes a waiting special card out of its owner's fleet, reparents it under the table,
        /// plays it for the owner and restacks the fleet. waitingForSpecial is cleared before
        /// tryToPlayWaitingCardsSequence runs, so a further waiting card that sets the flag again
        /// still blocks the move to the next player or phase.
        /// </summary>
        void processWaitingCardFromHandChoice(SpecialCard sc, DropHandler d) {
            var seq = GameManager.getInstance().Builder.buildActionSequence();

            var takeFromFleet = new SimpleAction();
            takeFromFleet.action += () => { sc.owner.Fleet.Remove(sc); sc.transform.parent = GameManager.instance.MainTable.transform; };
            seq.Add(takeFromFleet);

            seq.Add(sc.playSequence(sc.owner, d));

            seq.Add(sc.owner.Fleet.reorderStacksSequence());

            
            var stopWaiting = new SimpleAction();
            stopWaiting.action += () => { waitingForSpecial = false; };          
            seq.Add(stopWaiting);
                 
            seq.Add(GameManager.instance.SpecialCards.tryToPlayWaitingCardsSequence());
 
            var nextStep = new SimpleAction();
            nextStep.action += () => {                 
                    if (!waitingForSpecial) {// if player were not in the middle on invoking a special card
                        if (GameManager.getInstance().MainTable.cards.Count == 0) {
                            seq.AddAsNext(GameManager.getInstance().CurrentTurn.nextPhaseSequence());
                        }
                        else {
                            seq.AddAsNext(changePlayerSequence());
                        }
                    }
                };
            seq.Add(nextStep);

            seq.Play();
        }

        /// <summary>
        /// Passes the turn to the left neighbour and makes every table card draggable again.
        /// </summary>
        ActionSequence changePlayerSequence() {
            var seq = GameManager.getInstance().Builder.buildActionSequence();

            var next = new SimpleAction();
            next.action += () => {
                TurningPlayer.Enlighter.ChangeAlpha(0f,0f);
                TurningPlayer.dontSay();
                TurningPlayer = getLeftPlayer(TurningPlayer);
                foreach (Card card in GameManager.instance.MainTable.cards) {// unable the main cards interactions when no player has drag them
                    card.GetComponent<CardDragNDrop>().enabled = true;
                }
                TurningPlayer.Enlighter.ChangeAlpha(0.6f,0f);
                if (!TurningPlayer.isCpu) TurningPlayer.say("DRAG_CARD", 5.0f);

                var cards = GameManager.getInstance().MainTable.cards;
                // Exposed StrongAnkles cards are hidden again once fewer cards than players remain
                // on the table.
                if (cards.Count < GameManager.getInstance().Players.Count && exposedStrongAnkles) {
                    foreach (Player p in playersOrder) {
                        foreach (Card c in p.Hand) {
                            if (c is StrongAnkles && p.Fleet.SpecialsStack != null) {
                            seq.AddAsNext(p.Fleet.SpecialsStack.GetComponent<FleetStackInteractions>().HideExposedCardSequence());
                            exposedStrongAnkles = false;
                            }
                        }
                    }
                }
                GameManager.getInstance().changeActivePlayer(TurningPlayer);
            };
            seq.Add(next);
            return seq;
        }

        /// <summary>
        /// Ends a frozen choice. Only while waitingForSpecial is set does it clear the flag and add
        /// either the next phase (table empty) or the next player; otherwise it returns an empty
        /// sequence.
        /// </summary>
        public ActionSequence SpecialPlayedSequence() {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            if (waitingForSpecial) {
                waitingForSpecial = false;                
                if (GameManager.getInstance().MainTable.cards.Count == 0) {
                    seq.Add(GameManager.getInstance().CurrentTurn.nextPhaseSequence());
                }
                else {
                    seq.Add(changePlayerSequence());
                }                
            }
            return seq;
        }

        //Strong ankles mechanism handling
        public void strongAnkles(Player p) {
            // Moves p to just before the auction winner, which makes p the winner's left neighbour
            // and so the next to pick. For example, with order [A, B, C, D], winner C and p = A,
            // removing A gives [B, C, D], and inserting at C's index 1 gives [B, A, C, D]. Nothing
            // changes when p is the winner.
            var auctionWinner = GameManager.getInstance().CurrentTurn.auctionWinner;
            if (auctionWinner != p) {
                playersOrder.Remove(p);
                playersOrder.Insert(playersOrder.IndexOf(auctionWinner),p);
            }
        }

    }
}
