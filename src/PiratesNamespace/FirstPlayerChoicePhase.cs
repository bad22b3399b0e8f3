/*
 * Decides who starts the game by letting each player in turn shake the dice and keeping the
 * highest score. Each turn begins with preparePlayerAction. A CPU player gets a random score that
 * WaitAndUpdate counts up on screen. A human taps, starts shaking, and AddReadout turns motion
 * into points until stopShaking runs five seconds later. stopShaking updates winner and either
 * hands the turn to the left neighbour through changePlayer or, once that neighbour already has a
 * score, calls endChoice, which after three seconds asks the current Turn for the next phase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PiratesNamespace
{
    public class FirstPlayerChoicePhase : Phase
    {
        /// <summary>
        /// Holds one entry per player who has shaken. Dictionary.Add throws on a duplicate key, so
        /// each player may score only once per phase. A player's presence here also tells
        /// stopShaking that play has come back round to them.
        /// </summary>
        public Dictionary<Player, int> scores = new Dictionary<Player, int>();
        /// <summary>
        /// Starts as the first turning player, so stopShaking always has a score to compare
        /// against. Only a strictly higher score replaces it, so a tie goes to whoever shook first.
        /// </summary>
        public Player winner;

        public FirstPlayerChoicePhase(Player turningPlayer)
        {
            TurningPlayer = turningPlayer;
            GameManager.instance.changeActivePlayer(turningPlayer);
            winner = turningPlayer;
            renewPlayersOrder();
        }

        public override PhaseType Type
        {
            get
            {
                return PhaseType.FirstPlayerChoice;
            }
        }

        public override ActionSequence initSequence()
        {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            seq.Add(preparePlayerAction());
            return seq;
        }

        void changePlayer()
        {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            var action = new SimpleAction();
            action.action += () =>
            {
                var currentPlayer = TurningPlayer;
                // The turn passes to the left neighbour of the player who just finished, and that
                // previous player's highlight is dimmed after the switch.
                TurningPlayer = getLeftPlayer(TurningPlayer);
                GameManager.getInstance().changeActivePlayer(TurningPlayer);
                currentPlayer.Enlighter.ChangeAlpha(0, 0);
            };
            seq.Add(action);
            seq.Add(preparePlayerAction());
            // While the game is paused, the sequence is parked in pausedSequences instead of
            // playing.
            if (!GameManager.instance.isPause)
                seq.Play();
            else
                GameManager.instance.pausedSequences.Add(seq);
        }

        GameAction preparePlayerAction()
        {
            SimpleAction action = new SimpleAction();
            action.action += () =>
            {
                TurningPlayer.Enlighter.ChangeAlpha(0.6f);
                if (TurningPlayer.isCpu)
                {
                    // Unity's integer Random.Range excludes its upper bound, so CPU scores fall in
                    // 1000..2999.
                    scores.Add(TurningPlayer, UnityEngine.Random.Range(1000, 3000));
                    SimpleAction stopShake = new SimpleAction();
                    stopShake.action += () =>
                    {
                        stopShaking();
                    };
                    // Both steps are inserted into the sequence that owns this action, so the
                    // action must be running inside a sequence for parentSequence to be set.
                    action.parentSequence.AddAsNext(stopShake);
                    action.parentSequence.AddAsNext(WaitAndUpdate(0, 5f));
                }
                else
                {
                    TurningPlayer.say("TAKE_DICE_TAP_SCREEN");
                    TurningPlayer.DiceShakeButton.gameObject.SetActive(true);
                    GameManager.instance.DicePlusManager.LightForTake();
                    // The handler unsubscribes itself on the first tap, so one tap starts exactly
                    // one shake.
                    FingerGestures.OnTap += FingerGestures_OnTap;
                }
            };
            return action;
        }

        /// <summary>
        /// Animates the displayed score from zero toward scores[TurningPlayer] over treshold
        /// seconds. Each call waits 0.1 s, advances time by 0.1 and shows time/treshold of the
        /// score. It then re-queues itself into its parent sequence until time reaches treshold.
        /// </summary>
        GameAction WaitAndUpdate(float time, float treshold = 5f)
        {
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            seq.Add(new WaitAction(0.1f));
            var action = new SimpleAction();
            action.action += () =>
            {
                // The coin sound plays when the shown value crosses a multiple of 50. Example with
                // a score of 2000 and treshold 5: at time 1.2 the shown value is 480 (block 9),
                // and at 1.3 it is 520 (block 10), so this step plays the sound.
                var intBefore = (int)((time + 0.1f) / treshold * scores[TurningPlayer]) / 50;
                var intAfter = (int)(time / treshold * scores[TurningPlayer]) / 50;
                if (intBefore != intAfter)
                {
                    SoundsManager.Instance.PlaySound(SoundsManager.SoundName.COIN_FLOW);
                }

                time += 0.1f;
                TurningPlayer.DiceShakeScore.text = ((int)(time / treshold * scores[TurningPlayer])).ToString();
                if (time < treshold)
                    seq.parentSequence.AddAsNext(WaitAndUpdate(time, treshold));
            };
            seq.Add(action);
            return seq;
        }

        void endChoice()
        {
            GameManager.getInstance().info("Player " + winner.id + " wins!");
            GameManager.instance.DicePlusManager.StopLights();
            winner.say("YOU_WON_START");
            // Invoked by name on GameManager after three seconds, which leaves the win message on
            // screen for that long.
            GameManager.instance.Invoke("endPlayerChoicePhase", 3f);
        }

        public void endPlayerChoicePhase()
        {
            foreach (var player in GameManager.instance.Players)
            {
                player.DiceShakeScore.text = "";
            }

            winner.dontSay();
            var seq = GameManager.getInstance().Builder.buildActionSequence();
            // Because the phase is a FirstPlayerChoicePhase, Turn replaces it with an AuctionPhase
            // led by winner.
            seq.Add(GameManager.getInstance().CurrentTurn.nextPhaseSequence());
            seq.Play();
        }

        void FingerGestures_OnTap(Vector2 fingerPos)
        {
            FingerGestures.OnTap -= FingerGestures_OnTap;
            StartShaking();
        }

        public void StartShaking()
        {
            GameManager.instance.DicePlusManager.setAccelerometer(true);
            GameManager.instance.DicePlusManager.LightForShake();
            TurningPlayer.say("SHAKE_DICE");
            // Creating the entry at zero here means AddReadout can only work after StartShaking,
            // since it reads and updates this existing entry.
            scores.Add(TurningPlayer, 0);
            TurningPlayer.DiceShakeScore.text = scores[TurningPlayer].ToString();
            // Invoked by name on GameManager, so every human shake lasts five seconds.
            GameManager.instance.Invoke("stopShaking", 5f);
        }

        public void AddReadout(float distance)
        {
            // distance becomes points by integer division by 100, and the coin sound plays when
            // the new total lands in a higher block of 50. Example: a score of 140 plus a distance
            // of 1500 adds 15, giving 155. 140/50 is 2 and 155/50 is 3, so the sound plays.
            if(scores[TurningPlayer] / 50 != (scores[TurningPlayer] + (int)(distance / 100)) / 50)
            {
                SoundsManager.Instance.PlaySound(SoundsManager.SoundName.COIN_FLOW);
            }
            scores[TurningPlayer] = scores[TurningPlayer] + (int)(distance / 100);
            
            TurningPlayer.DiceShakeScore.text = scores[TurningPlayer].ToString();
            
        }

        public void stopShaking()
        {
            TurningPlayer.dontSay();
            GameManager.instance.DicePlusManager.setAccelerometer(false);
            GameManager.instance.DicePlusManager.StopLights();
            if (TurningPlayer != winner && scores[TurningPlayer] > scores[winner])
                winner = TurningPlayer;
            
            // Players are visited leftward from the first shaker, so finding a score for the left
            // neighbour means everyone has had a turn.
            if (scores.ContainsKey(getLeftPlayer(TurningPlayer)))
                endChoice();
            else
                changePlayer();
        }

        /// <summary>
        /// Card drops are ignored during this phase.
        /// </summary>
        public override void processDrop(Card c, DropHandler d)
        {
        }
    }
}
