/*
 * Tracks the active special card and builds action sequences for roll processing and waiting
 * cards. waitForMomento finds a Momento holder: a CPU holder decides at once, while a human's card
 * is exposed and GameManager's endWaitingForMomento is scheduled 2.8 seconds later. The roll then
 * proceeds unless Momento() has made a Momento active.
 */
using UnityEngine;
using PiratesNamespace;
using System.Collections.Generic;

namespace PiratesNamespace {
	public class SpecialCardsManager
	{
		/// <summary>
		/// Set by Momento(); endWaitingForMomento checks it to see whether a Momento was played.
		/// </summary>
		public SpecialCard specialCardActive;
		public Player ownerActive;

		public SpecialCardsManager () {
		}

		public void Momento(Momento m){
			specialCardActive = m;
			ownerActive = m.owner;
		}

		public ActionSequence processRollSequence(Roll r){

			ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

			SimpleAction SAstopPlayer = new SimpleAction();
			SAstopPlayer.action+=delegate {
				GameManager.instance.CurrentTurn.phase.TurningPlayer.dontSay();
			};
			seq.Add(SAstopPlayer);

			// Any active card is cast to DiceGame, so a card of another type throws
			// InvalidCastException here.
			if(specialCardActive != null) seq.Add(((DiceGame)specialCardActive).processRollSequence(r));

			return seq;
		}

		public ActionSequence tryToPlayWaitingCardsSequence(){

			ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

			SimpleAction SAwaitOrPlay = new SimpleAction();
			// The body runs only when the sequence reaches this action, and it inserts its choice
			// directly after itself.
			SAwaitOrPlay.action+=delegate {

				//play & clear from previous waiting
				foreach(Player p in GameManager.getInstance().Players){
					foreach(SpecialCard sc in p.WaitingCards){
						if(sc.playableHandlers(p).Count > 0){
							if(sc.playableHandlers(p).Count == 1 || p.isCpu){
								// The removal inside the loop is followed by return, so
								// enumeration never continues over the changed list, and at most
								// one card is handled per run.
								p.WaitingCards.Remove(sc);
								seq.AddAsNext(sc.playSequence(p,sc.playableHandlers(p)[0]));
								return;
							}else{
								SimpleAction SAplayerEnablePlay = new SimpleAction();
								SAplayerEnablePlay.action+=delegate {
									sc.gameObject.AddComponent<CardDragNDrop>();
									p.Fleet.SpecialsStack.GetComponent<FleetStackInteractions>().ExposePlayableCard(sc);
									CardPlacesPulse.instance.CardsPulse(false);
									GameManager.instance.CurrentTurn.phase.setWaitingForSpecial();
								};
								seq.AddAsNext(SAplayerEnablePlay);
								return;
							}
						}
					}
				}
			};

			seq.Add(SAwaitOrPlay);
			return seq;
		}

		public void waitForMomento(){
			Player p = null;
			Momento m = null;

			//szukam found

			foreach(Player player in GameManager.getInstance().Players){
				// Later matches overwrite earlier ones, so the last Momento found in player order
				// wins.
				foreach(SpecialCard sc in player.Hand){
					if(sc is Momento){
						p = player;
						m = (Momento) sc;
					}
				}
			}

			if(p != null){ //ktoś znalazł
				if(p.isCpu){
					// If the CPU accepts, nothing further happens here.
					if(!p.OnMomentoEnlightened()){
						//nie wyraził chęci
						GameManager.getInstance().processRoll();
					}
				}else{
					p.Fleet.SpecialsStack.GetComponent<FleetStackInteractions>().ExposePlayableCard(m);
					GameManager.getInstance().Invoke("endWaitingForMomento",2.8f);
				}
			}else{
				//nikt nie miał
				GameManager.getInstance().processRoll();
			}
		}

		public void endWaitingForMomento(){
			// Every player still holding a Momento gets their exposed card hidden.
			if(this.specialCardActive == null || !(this.specialCardActive is Momento)){ //ktoś nie zagrał i trzeba teraz schować kartę
				foreach(Player p in GameManager.getInstance().Players){
					foreach(SpecialCard sc in p.Hand){
						if(sc is Momento){
							p.Fleet.SpecialsStack.GetComponent<FleetStackInteractions>().HideExposedCard();
						}
					}
				}
			}

			if(this.specialCardActive == null || !(this.specialCardActive is Momento)){ //no efekt
				GameManager.getInstance().processRoll();
			}
		}


	}
}
