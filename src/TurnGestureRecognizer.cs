/*
 * Watches a DICE+ die for a change of top face and reports each new face. On connect it subscribes
 * to face readouts. onFaceReadout drops readings that are out of order, failed, NONE or unchanged,
 * and passes only a changed face to SendGestureMessage under the name DiceTurned.
 */
using UnityEngine;
using PiratesNamespace;

/// <summary>
/// Recognizes the Dice+ being turned to a new face.
/// </summary>
public class TurnGestureRecognizer : DiceGestureRecognizerBase {
	
	private long lastReadoutTime = 0;
	private int currentDiceValue = 0;

	#region implemented abstract members of DiceGestureRecognizerBase
	
	public override string GetDefaultEventMessageName ()
	{
		return "DiceTurned";
	}
	
	#endregion
	
	#region DiceGestureRecognizerBase implementation
	
	protected override void OnConnect (DicePlus dicePlus)
	{
		base.OnConnect (dicePlus);
		GameManager.instance.debug("TurnGestureRecognizer: OnConnect");
		dicePlus.subscribeFaceReadouts ();
	}
	
	
	protected override void OnDisconnect (DicePlus dicePlus)
	{
		base.OnDisconnect(dicePlus);
	}

	
	public override void onFaceReadout (DicePlus dicePlus, long time, int face, string errorMsg)
	{
		GameManager.instance.debug("TurnGestureRecognizer: OnFaceReadout");
		if (time < lastReadoutTime) {
			// Out of order reading
			return;
		}
		// The timestamp is saved before the error check, so a failed reading still moves the
		// cutoff forward. Readings with the same time as the last one still pass.
		lastReadoutTime = time;
		
		if (errorMsg != null) {
			Debug.Log(errorMsg);
			return;
		}
		
		if(face == (int)DicePlusConnector.FaceNumber.NONE)
		{
			return;
		}
		
		// currentDiceValue starts at 0, so the first accepted face other than 0 counts as a
		// change.
		if ( face == currentDiceValue) {
			return;
		}
		
		GameManager.instance.debug("TurnGestureRecognizer: OnFaceReadout - changed dice face");
		currentDiceValue = face;
		SendGestureMessage(face);
	}
	
	#endregion
}
