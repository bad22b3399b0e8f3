/*
 * Bobs the object by chaining iTween moves: PulseUp goes to firstPos, then PulseDown goes to
 * secondPos and calls PulseUp again, with each leg taking half of pulsePeriod. StopPulse instead
 * sends the object to afterPulsePos over stopPulsingTime with no callback, which ends the chain.
 */
using UnityEngine;
using System.Collections;

public class Pulse : MonoBehaviour {
			
	public bool isPulseOnStart;
	
	public Vector3 firstPos = new Vector3(0, 0, 0);
	public Vector3 secondPos = new Vector3(0, 1, 0);
	public Vector3 afterPulsePos = new Vector3(0, 0, 0);
	
	
	public float pulsePeriod = 2;
	public float stopPulsingTime = 0.1f;
	public bool moveInLocal = true;

	void Start()
	{
		if(isPulseOnStart)
		{
			StartPulse();
		}
	}
	
	/// <summary>
	/// This is an iterator, so it must run through StartCoroutine, and calling it directly does
	/// nothing.
	/// </summary>
	public IEnumerator StartPulse(float delay)
	{
		yield return new WaitForSeconds(delay);
		PulseUp(true);
	}
		
	public void StartPulse()
	{
		PulseUp(true);
	}
	
	public void StopPulse()
	{
		PulseDown(false, stopPulsingTime);
	}
	
	void PulseUp(bool keepPulsing)
	{
		 var holder = new Hashtable();
		holder.Add("position", firstPos);
		holder.Add("oncompletetarget", gameObject);
		holder.Add("oncomplete", "PulseDown");
		holder.Add("islocal", moveInLocal);
		holder.Add("oncompleteparams", keepPulsing);
		// With pulsePeriod at 2, each leg takes 1 s and a full up-and-down cycle takes 2 s.
		holder.Add("time", pulsePeriod/2);
		holder.Add("easetype", iTween.EaseType.easeInOutSine);
		
		iTween.MoveTo(gameObject, holder);
	}
	
	void PulseDown(bool keepPulsing)
	{   var holder = new Hashtable();
		holder.Add("position", secondPos);
		holder.Add("islocal", moveInLocal);
		// Only a keepPulsing move chains back to PulseUp, passing the flag along.
		if(keepPulsing)
		{	
			holder.Add("oncompletetarget", gameObject);
			holder.Add("oncomplete", "PulseUp");
			holder.Add("oncompleteparams", keepPulsing);
		}
		holder.Add("time", pulsePeriod/2);
		holder.Add("easetype", iTween.EaseType.easeInOutSine);
		
		iTween.MoveTo(gameObject, holder);
	}
	
	void PulseDown(bool keepPulsing, float time)
	{   var holder = new Hashtable();
		holder.Add("position", afterPulsePos);
		holder.Add("islocal", moveInLocal);
		if(keepPulsing)
		{	
			holder.Add("oncompletetarget", gameObject);
			holder.Add("oncomplete", "PulseUp");
			holder.Add("oncompleteparams", keepPulsing);
		}
		holder.Add("time", time);
		holder.Add("easetype", iTween.EaseType.easeInOutSine);
		
		iTween.MoveTo(gameObject, holder);
	}
	
}
