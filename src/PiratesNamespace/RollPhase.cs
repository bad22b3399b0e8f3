/*
 * Runs the dice roll that ends a turn. initSequence creates a new Roll as GameManager.CurrentRoll
 * and highlights the roller. processSwagRollSequence pays each player for ships whose swagRoll
 * equals the dice sum, removes wrecks on a 2 or 12, and lets waiting special cards play. It then
 * ends the turn unless waitingForSpecial is still set. In that case the turn ends later from
 * processDrop, once a BlackBeard, Ship or Barge card is dropped, the flag is cleared and the same
 * end-of-turn steps are queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PiratesNamespace
{
    public class RollPhase : Phase
    {
        public RollPhase()
        {
            // The roller is whoever won this turn's auction.
            TurningPlayer = GameManager.getInstance().CurrentTurn.auctionWinner;
        }

        public override PhaseType Type
        {
            get
            {
                return PhaseType.Roll;
            }
        }

        public override ActionSequence initSequence()
        {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            SimpleAction action = new SimpleAction();
            action.action += () =>
            {
                // Creating the Roll also starts a fresh dice reading. The Roll stays in
                // CurrentRoll until the clearRoll step at the end of the turn.
                GameManager.instance.CurrentRoll = new Roll();
                CardPlacesPulse.instance.CardsPulse(false);
                foreach (Player p in GameManager.getInstance().Players)
                {
                    if (p == TurningPlayer)
                    {
                        p.Enlighter.ChangeAlpha(0.6f);
                        if (!p.isCpu) p.say("ROLL_DICE", 0.1f);
                        GameManager.instance.changeActivePlayer(TurningPlayer);
                    }
                    else
                        p.Enlighter.ChangeAlpha(0);
                }
            };
            seq.Add(action);
            return seq;
        }

        public ActionSequence processSwagRollSequence(Roll r)
        {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            SimpleAction action = new SimpleAction();
            action.action += () =>
            {
                // Card and captain previews and stack taps are switched off while the payouts
                // animate.
                TurningPlayer.dontSay();
                TurningPlayer.Enlighter.ChangeAlpha(0);
                CardInteractions.isPreviewAllowed = false;
                CaptainInteractions.isPreviewAllowed = false;
                FleetStackInteractions.canTap = false;
            };
            seq.Add(action);
            // Every player is processed, not only the roller, so any ship whose swagRoll matches
            // the sum pays its owner.
            foreach (Player p in GameManager.getInstance().Players)
            {
                processSwagRollForPlayer(p, r, seq);
            }
            seq.Add(GameManager.getInstance().SpecialCards.tryToPlayWaitingCardsSequence());
            SimpleAction endTurn = new SimpleAction();
            endTurn.action += () =>
            {
                // The check runs when this action plays, after tryToPlayWaitingCardsSequence has
                // had the chance to set waitingForSpecial. If the flag is set, nothing more is
                // queued here and processDrop finishes the turn later.
                if (!waitingForSpecial)
                {
                    seq.AddAsNext(GameManager.getInstance().endTurnSequence());
                    SimpleAction clearRoll = new SimpleAction();
                    clearRoll.action += () =>
                    {
                        // Resets the dice hardware and clears CurrentRoll so the next RollPhase
                        // starts from a new Roll.
                        r.finalize();
                        GameManager.getInstance().CurrentRoll = null;
                    };
                    seq.AddAsNext(clearRoll);
                    seq.AddAsNext(GameManager.getInstance().Barges.processBargesIncomeSeq());
                }
            };
            seq.Add(endTurn);
            return seq;
        }

        public override void processDrop(Card c, DropHandler d)
        {
            GameManager.getInstance().debug("Processing drop " + c + " onto " + d);
            // A Momento dropped on the table only plays its own sequence. It neither clears
            // waitingForSpecial nor ends the turn.
            if (c is Momento && d is Table)
            {
                var seq = GameManager.getInstance().Builder.buildActionSequence();
                seq.Add(((Momento)c).playSequence(c.owner, d));
                seq.Play();
            }
            if (c is BlackBeard || c is Ship || c is Barge)
            {
                UnityEngine.Debug.Log("processDrop: " + c.name);
                var seq = GameManager.getInstance().Builder.buildActionSequence();                

                SimpleAction action = new SimpleAction();
                action.action += () =>
                {
                    // The card is detached from its fleet and reparented to the table before it
                    // plays, and reorderStacksSequence then rearranges the fleet without it.
                    c.owner.Fleet.Remove(c);
                    c.transform.parent = GameManager.instance.MainTable.transform;
                };
                seq.Add(action);                
                seq.Add(((BlackBeard)c).playSequence(c.owner, d));
                seq.Add(c.owner.Fleet.reorderStacksSequence());

                SimpleAction stopWaiting = new SimpleAction();
                stopWaiting.action += () =>
                {
                    // The flag is cleared before waiting cards are retried, so another waiting
                    // card can set it again, in which case endTurn below queues nothing.
                    waitingForSpecial = false;
                };
                seq.Add(stopWaiting);
                seq.Add(GameManager.instance.SpecialCards.tryToPlayWaitingCardsSequence());

                SimpleAction endTurn = new SimpleAction();
                endTurn.action += () =>
                {
                    if (!waitingForSpecial)
                    {
                        // The end-of-turn steps are wrapped in finishTurn and appended to this
                        // sequence. They match processSwagRollSequence, but the roll is read from
                        // CurrentRoll when they run.
                        var finishTurn = new SimpleAction();
                        finishTurn.action += () =>
                        {
                            seq.AddAsNext(GameManager.getInstance().endTurnSequence());
                            var clearRoll = new SimpleAction();
                            clearRoll.action += () =>
                            {
                                GameManager.instance.CurrentRoll.finalize();
                                GameManager.getInstance().CurrentRoll = null;
                            };
                            seq.AddAsNext(clearRoll);
                            seq.AddAsNext(GameManager.getInstance().Barges.processBargesIncomeSeq());
                        };
                        seq.Add(finishTurn);
                    }
                };
                seq.Add(endTurn);
                seq.Play();
            }
        }

        void processSwagRollForPlayer(Player p, Roll r, ActionSequence seq)
        {
            // A sum of 2 or 12 destroys every wreck in the player's fleet. Example: dice of 6 and
            // 6 give 12, so looseWrecks is true.
            bool looseWrecks = r.sum() == 2 || r.sum() == 12;
            foreach (var f in p.Fleet.AllStacks)
            {
                seq.Add(f.gameObject.GetComponent<FleetStackInteractions>().SlideCloseSequence());
            }
            // These loops only queue actions and nothing runs until the sequence plays, so they
            // read the fleet as it stands when the sequence is built.
            foreach (var ship in p.Fleet.Ships)
                if (ship.swagRoll == r.sum())
                {
                    seq.Add(createShipPaysSequence(ship));
                    SimpleAction action = new SimpleAction();
                    action.action += () =>
                    {
                        GameManager.getInstance().debug("Ship " + ship.id + " gives player " + p.id + " " + ship.Money + "$");
                        GameManager.getInstance().Barges.processShipGaveMoney(ship, p);
                    };
                    seq.Add(action);
                }
            // Lost ships are collected so their shadows are destroyed in one action, queued after
            // all of their destruction steps.
            List<Ship> shipsToDestroy = new List<Ship>();
            foreach (var s in p.Fleet.Ships)
                if (s.IsWreck && looseWrecks)
                {
                    shipsToDestroy.Add(s);
                    seq.Add(new Destruction(s));
                    seq.Add(p.looseShipSequence(s));
                    // When the player holds a captain of the lost ship's colour, that captain is
                    // passed on through Captains.processCaptainPasses.
                    if (p.getCaptain(s.color) != null)
                    {
                        seq.Add(GameManager.instance.Captains.processCaptainPasses(p.getCaptain(s.color)));
                    }
                }
            SimpleAction destroyShadows = new SimpleAction();
            destroyShadows.action += () =>
            {
                foreach (var s in shipsToDestroy)
                    GameObject.Destroy(s.Shadow);
            };
            seq.Add(destroyShadows);
        }

        /// <summary>
        /// Animates one ship paying its owner. It opens the owner's stack of the ship's colour,
        /// flies the ship to the owner's paying place and hands out s.Money. It then flies the ship
        /// back, waits 0.3 s and closes the stack. The owner must have a ship stack of that colour,
        /// because otherwise stack stays null and the GetComponent call throws a
        /// NullReferenceException.
        /// </summary>
        ActionSequence createShipPaysSequence(Ship s)
        {
            ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
            FleetStack stack = null;
            foreach (var f in s.owner.Fleet.ShipStacks)
                if (f.Color == s.color)
                {
                    stack = f;
                    break;
                }
            seq.Add(stack.GetComponent<FleetStackInteractions>().SlideOpenSequence());
            GameObject dummy = new GameObject();
            GameObject bufferDummy = new GameObject();
            SimpleAction placeDummies = new SimpleAction();
            // Positions are copied when this action runs rather than when the sequence is built,
            // so they reflect any movement from the slide-open step before it.
            placeDummies.action += () =>
            {
                dummy.transform.position = GameManager.getInstance().MainTable.payingPlaces[s.owner.id].transform.position;

                // ROTATION
                dummy.transform.rotation = GameManager.getInstance().MainTable.payingPlaces[s.owner.id].transform.rotation;
                // END ROTATION
                bufferDummy.transform.position = s.transform.position;
                bufferDummy.transform.rotation = s.transform.rotation;
            };
            seq.Add(placeDummies);
            seq.Add(new ObjectFlow(s.gameObject, dummy));
            seq.Add(s.owner.giveMoneySequence(s.gameObject, s.Money));
            seq.Add(new ObjectFlow(s.gameObject, bufferDummy));
            seq.Add(new WaitAction(0.3f));
            seq.Add(stack.GetComponent<FleetStackInteractions>().SlideCloseSequence());
            return seq;
        }
    }
}
