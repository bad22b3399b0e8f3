/*
 * Shows or hides the coins under this object against a sum, pulses the wallet's scale with iTween,
 * and runs a looping hint hand. The pulse runs as a chain of scale tweens whose completion
 * callbacks call each other until one is started without a callback. The hand loop starts after a
 * delay and is built from action sequences; each pass queues the next pass while isAnimating is
 * true. stopAnimation clears that flag, so the loop ends when the current pass finishes.
 */
using UnityEngine;
using System.Collections;
using PiratesNamespace;

public class Wallet : MonoBehaviour {

	public UISprite handSprite;
	private bool isAnimating;
	private Vector3 startPosition;
	/// <summary>
	/// Starts at -1 so the first pass raises it to 0; each mode then lasts three passes, e.g. drag
	/// at 0,1,2, then 3 resets to 0 and switches to tap.
	/// </summary>
	private int counter = -1;
	private bool modeDrags = true;

	public void refresh(int sum){
		Coin[] coins=GetComponentsInChildren<Coin>();
		foreach(Coin coin in coins){
			// A coin shows only if its value is at most the sum, e.g. with sum 5 a coin of 10 is
			// hidden and a coin of 5 is shown; its collider and its children's renderers follow
			// the same state.
			if (coin.value>sum){
				coin.renderer.enabled=false;
				coin.collider.enabled=false;
				foreach(Transform child in coin.transform)
						child.gameObject.renderer.enabled=false;

			} else {
				coin.renderer.enabled=true;
				coin.collider.enabled=true;
				foreach(Transform child in coin.transform)
						child.gameObject.renderer.enabled=true;
			}
		}

	}

	//----wallet UI ITWEENS-----

	public void WalletPulse(bool pulsing) {
		if(pulsing == true) {
			PulseUp(true);
		} else if(pulsing == false) {
			// Shrinks back over 0.1s with keepPulsing false, so no PulseUp callback is added.
			PulseDown(false,.1f);
		}
	}

	/// <summary>
	/// Grows to 1.1 over one second, then iTween calls PulseDown by name with keepPulsing, which
	/// shrinks back and calls PulseUp again while it is true.
	/// </summary>
	private void PulseUp(bool keepPulsing) {
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(1.1f, 1.1f, 1.1f));
		args.Add("oncompletetarget", gameObject);
		args.Add("oncomplete", "PulseDown");
		args.Add("oncompleteparams", keepPulsing);
		args.Add("time", 1f);
		args.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.ScaleTo(gameObject, args);
	}
	
	private void PulseDown(bool keepPulsing) {
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(1f, 1f, 1f));
		if(keepPulsing == true) {
			args.Add("oncompletetarget", gameObject);
			args.Add("oncomplete", "PulseUp");
			args.Add("oncompleteparams", keepPulsing);
		}
		args.Add("time", 1f);
		args.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.ScaleTo(gameObject, args);
	}

	private void PulseDown(bool keepPulsing, float time) {
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(1f, 1f, 1f));
		if(keepPulsing == true) {
			args.Add("oncompletetarget", gameObject);
			args.Add("oncomplete", "PulseUp");
			args.Add("oncompleteparams", keepPulsing);
		}
		args.Add("time", time);
		args.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.ScaleTo(gameObject, args);
	}
	public void animateDragCoin(float delay=5f){
		isAnimating=true;
		// If stopAnimation runs before the delay ends, StartAnimation sees the cleared flag and
		// does nothing.
		Invoke("StartAnimation",delay);

	}

	private void StartAnimation(){
		if (isAnimating){
			// Saved so each pass can put the hand back here.
			startPosition=handSprite.transform.position;
			handSprite.enabled=true;
			ActionSequence seq=GameManager.instance.Builder.buildActionSequence();
			seq.Add(moveHandAndRepeat());
			seq.Play();
		}
	}

	//this method moves the hand up to indicate dragging a coin and after it repeats itself
	private ActionSequence moveHandAndRepeat() {		
		ActionSequence seq=GameManager.instance.Builder.buildActionSequence();
        seq.Add(dragOrTap());
		SimpleAction act=new SimpleAction();
		// Runs after the drag or tap steps: resets the hand, then queues another pass only while
		// the loop is still active.
		act.action+=delegate{
				handSprite.transform.position=startPosition;
				if (isAnimating){
					seq.parentSequence.AddAsNext(moveHandAndRepeat());
				} else
					handSprite.enabled=false;
		};
		seq.Add(act);

		return seq;
	}

	private ActionSequence dragOrTap(){
		ActionSequence seq=GameManager.instance.Builder.buildActionSequence();

		SimpleAction act=new SimpleAction();
		// The steps are chosen when this action runs, so the mode follows the counter at that
		// moment.
		act.action+= delegate{
						counter++;
						if (counter>=3){
							counter=0;
							modeDrags=!modeDrags;
						}
						if (modeDrags){
							seq.AddAsNext(new WaitAction(handSprite.animation["handUp"].length));
							SimpleAction handUp=new SimpleAction();
							handUp.action+=delegate {
								handSprite.animation.Play("handUp");
							};
							seq.AddAsNext(handUp);
							seq.AddAsNext(new WaitAction(0.65f));
							//calculate the path of the hand
							GameObject go=new GameObject();
							Transform t=go.transform;
							// The hand slides to the current turning player's label, keeping its
							// own height.
							Vector3 labelPos=GameManager.instance.Auction.Labels[GameManager.instance.CurrentTurn.phase.TurningPlayer.id].transform.position;
							Vector3 finalPos=new Vector3(labelPos.x,handSprite.transform.position.y,GameManager.instance.Auction.Labels[GameManager.instance.CurrentTurn.phase.TurningPlayer.id].transform.position.z);
							go.transform.position=finalPos;
							t.position=finalPos;
							go.transform.rotation=handSprite.transform.rotation;
							//the hand slides to the player label position
							seq.AddAsNext(new ObjectFlow(handSprite.gameObject,go,iTween.EaseType.easeInOutExpo,2f,0f));

							seq.AddAsNext(new WaitAction(handSprite.animation["handDown"].length));
							SimpleAction handDown=new SimpleAction();
							handDown.action+=delegate {
								handSprite.animation.Play("handDown");
							};
							seq.AddAsNext(handDown);
						} else {
							// Tap mode waits the pulse clip length plus half a second.
							seq.AddAsNext(new WaitAction(handSprite.animation["HandIconPulse"].length+0.5f));
							SimpleAction pulse=new SimpleAction();
							pulse.action+=delegate {
								handSprite.animation.Play("HandIconPulse");
							};
							seq.AddAsNext(pulse);
						}
		};
		seq.Add(act);

		return seq;
	}

	public void stopAnimation(){
		if (isAnimating){
			isAnimating=false;
			handSprite.enabled=false;
		}
	}

	public void pauseAnimation(){
		// Only hides the hand; the loop keeps running, and unPauseAnimation shows it again if the
		// loop is still active.
		handSprite.enabled=false;
	}
	
	public void unPauseAnimation(){
		if (isAnimating){
			handSprite.enabled=true;
		}
	}
}
