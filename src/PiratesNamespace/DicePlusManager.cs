/*
 * Connects a DICE+ die to the game's turn flow. When a die connects, this object registers for its
 * callbacks and keeps a reference to it. Each valid roll plays a sequence that shows the face,
 * waits, then passes the face to the current roll. LED changes are not run at once: the name of
 * the light method is stored in nextAnimation and run from onLedState. Accelerometer readouts are
 * forwarded only while setAccelerometer has turned them on and the first-player-choice phase is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PiratesNamespace
{
	public class DicePlusManager : EmptyDicePlusListener, IDicePlusConnectorListener
	{
		private string nextAnimation;
		private DicePlus dicePlus;
		private bool accelerometerOn;
		
		/// <summary>
		/// True only after onConnectionEstablished has stored a die and that die still reports an
		/// established connection.
		/// </summary>
		public bool hasDicePlus
		{
			get{
				return dicePlus != null && dicePlus.hasConnectionEstabilished();
			}
		}
		
		public MonoBehaviour RollerAnimation;
		public List<MonoBehaviour> DicePlusAnimations = new List<MonoBehaviour>();
		public IDiceRollShower DiceShower;
				
		/// <summary>
		/// With a connected die, this picks a random entry of DicePlusAnimations; Random.Range with
		/// int bounds excludes the upper bound, so the index runs from 0 to Count - 1. Without a
		/// die, it uses RollerAnimation.
		/// </summary>
		public void InitNewDiceShower()
		{
			if (hasDicePlus)
			{
				DiceShower = DicePlusAnimations[Random.Range(0, DicePlusAnimations.Count)] as IDiceRollShower;
			}
			else
			{
				DiceShower = RollerAnimation as IDiceRollShower;
			}
		}
		
		public override void onRoll(DicePlus dicePlus, long time, int duration, int face, int invalidityFlags, string errorMsg)
		{
			// A roll is ignored if it has any invalidity flag, arrives during a pause, or comes
			// when no roll is in progress or the current roll is already ready.
			if(invalidityFlags==0 && !GameManager.instance.isPause)
			{
				GameManager.instance.debug("Roll: "+face);
				if(GameManager.instance.CurrentRoll!=null && !GameManager.instance.CurrentRoll.ready)
				{
					if(GameManager.instance.SpecialCards.specialCardActive is DiceGame)
					{
						GameManager.instance.Center.diceGameController.lockForRoll();
					}
					// Each delegate captures face. The face is shown first, and the roll is
					// updated only after the 2-unit wait.
					ActionSequence seq = GameManager.instance.Builder.buildActionSequence();
					SimpleAction play = new SimpleAction();
					play.action += delegate{
						DiceShower.ShowDice(face);		
					};
					seq.Add(play);
					seq.Add(new WaitAction(2));
					SimpleAction diceRoll = new SimpleAction();
					diceRoll.action += delegate {
						
						// This is checked again because the current roll may have been cleared
						// during the wait.
						if(GameManager.instance.CurrentRoll ==null)
							return;
						GameManager.instance.CurrentRoll.setNewDice(face);
						// For a human turning player, this queues the LED change that onLedState
						// runs later: StopLights once the roll is complete, and LightForRoll while
						// more dice are still needed.
						if(GameManager.instance.CurrentRoll.ready)
						{
							GameManager.instance.SpecialCards.waitForMomento();
							if(!GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
								nextAnimation = "StopLights";
						}
						else if(!GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
							nextAnimation = "LightForRoll";
					};
					seq.Add(diceRoll);
					seq.Play();
					
				}
			}
		}
		
		/// <summary>
		/// Resets the current display first, so a new random DICE+ animation can replace it.
		/// </summary>
		public void resetDices()
		{
			DiceShower.Reset();
			InitNewDiceShower();
		}		
		
		//Method placeholder for IDicePlusConnectorListener
		public virtual void onNewDie(DicePlus dicePlus){}
		public virtual void onScanFinished(bool fail){}	
		public virtual void onScanStarted(){}		
		public virtual void onConnectionLost(DicePlus dicePlus){}
		/// <summary>
		/// Registering here sends roll, LED and accelerometer callbacks to this object, and storing
		/// the die makes hasDicePlus true.
		/// </summary>
		public virtual void onConnectionEstablished(DicePlus dicePlus) {
			dicePlus.registerListener(this);
			dicePlus.subscribeLedState();
			this.dicePlus = dicePlus;
		}
		public virtual void onConnectionFailed(DicePlus dicePlus, int errorCode, string excpMsg){}
		public virtual void onBluetoothStateChanged(bool btReady) {}
		
		
		/// <summary>
		/// Replaces the chosen displayed die with the turned face. This happens only while an
		/// active Momento card is owned by a human and a die is chosen, meaning ChosenDiceNo is not
		/// 0. The method name matches the message TurnGestureRecognizer sends.
		/// </summary>
		public void DiceTurned(int face)
		{
			if(GameManager.getInstance().SpecialCards.specialCardActive is Momento && 
			   !GameManager.getInstance().SpecialCards.specialCardActive.owner.isCpu &&
			   DiceShower.ChosenDiceNo != 0	)
				DiceShower.ChangeDice(DiceShower.ChosenDiceNo, face);
		}
		
		
		public override void onLedState(DicePlus dicePlus, long time, DicePlusConnector.LedFace ledMask, long animationId, int type, string errorMsg) {
			// The pending light method runs only when the die reports a zero LED mask. Invoke
			// finds the method by name on this object and runs it with no delay, and clearing the
			// field afterwards stops it from running twice.
			if(nextAnimation != null && ledMask == 0)
			{
				GameManager.instance.debug("Invoking "+nextAnimation+" !");
				Invoke(nextAnimation, 0);
				nextAnimation=null;
			}
		}
		
		public void LightForMomento()
		{
			if(dicePlus!=null && dicePlus.hasConnectionEstabilished()) {
				dicePlus.runFadeAnimation(DicePlusConnector.LedFace.ALL, 0, Color.yellow, 500, 30000);
				dicePlus.setMode(DicePlusConnector.DieMode.SHAKING);
			}
		}
		
		public void StopLights()
		{
			if(dicePlus!=null && dicePlus.hasConnectionEstabilished()) {
				dicePlus.runStandardAnimation(DicePlusConnector.LedFace.ALL, 
												0,
												DicePlusConnector.AnimationType.STOP);
				dicePlus.setMode(DicePlusConnector.DieMode.STILL);
			}
		}
		
		
		public void LightForRoll()
		{
			if(dicePlus!=null && dicePlus.hasConnectionEstabilished()) {
				dicePlus.runBlinkAnimation(DicePlusConnector.LedFace.ALL, 
												255,
												Color.yellow,
												500, 1000, 255);
				dicePlus.setMode(DicePlusConnector.DieMode.STILL);
			}
		}
		
		public override void onAccelerometerReadout(DicePlus dicePlus, long time, Vector3 v, int type, string errorMsg)
		{
			if(accelerometerOn && GameManager.instance.CurrentTurn.phase is FirstPlayerChoicePhase)
			{
				// Only the part of the vector length above 1100 is passed on; for example, a
				// magnitude of 1350 adds 250, and 900 adds nothing.
				float excess =  v.magnitude - 1100f;
				if(excess>0)
					((FirstPlayerChoicePhase)GameManager.instance.CurrentTurn.phase).AddReadout(v.magnitude - 1100f);
			}
		}
		
		public void LightForShake()
		{
			if(dicePlus!=null && dicePlus.hasConnectionEstabilished()) {
				dicePlus.runBlinkAnimation(DicePlusConnector.LedFace.ALL, 
												255,
												Color.red,
												500, 1000, 255);
				dicePlus.setMode(DicePlusConnector.DieMode.SHAKING);
			}
		}
		
		public void LightForTake()
		{
			if(dicePlus!=null && dicePlus.hasConnectionEstabilished()) {
				dicePlus.runBlinkAnimation(DicePlusConnector.LedFace.ALL, 
												255,
												Color.yellow,
												500, 1000, 255);
				dicePlus.setMode(DicePlusConnector.DieMode.SHAKING);
			}
		}
		
		public void setAccelerometer(bool on)
		{
			// The flag is stored even when no die is connected, so readouts stay gated by it.
			// Subscribing or unsubscribing happens only while a die is connected.
			accelerometerOn = on;
			if(!hasDicePlus)
				return;
			if(on)
				dicePlus.subscribeAccelerometerReadouts();
			else
				dicePlus.unsubscribeAccelerometerReadouts();
		}
	}
}
