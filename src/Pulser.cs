/*
 * Scales the object up and down around its starting scale each frame on a sine wave while
 * isPulsing. After DeactivateHint, it keeps pulsing until the scale falls back to the start.
 */
using System;
using UnityEngine;

public class Pulser : MonoBehaviour {
	public float slow = 0.35f;
	public float size = 0.15f;
	public bool isPulsing =false;
	public bool isPulsingEnd = false;
	
	float hStep = 0;
	Vector3 startScale;
	
	void Start () {	
	 	startScale = gameObject.transform.localScale;
		isPulsing = true;
    }
		
	public void ActivateHint()
	{
		isPulsingEnd = false;
		if(!isPulsing)
			startScale = gameObject.transform.localScale;
		isPulsing = true;
	}
	
	public void DeactivateHint()
	{
		 isPulsingEnd = true;
	}
	
	void Update ()
	{
		if(isPulsing)
		{
			hStep++;
    		Vector3 v = startScale;
			// hStep counts frames, so with slow at 0.35 a cycle lasts 126 frames, and koef spans
			// -0.01 to 1.99 times size.
			float koef = ((float)Math.Sin(hStep*Mathf.Deg2Rad/slow)+0.99f)*size;   
		    v+= v*koef;
		    transform.localScale= v;

                        if(( ((startScale.magnitude) >= (transform.localScale.magnitude))) && isPulsingEnd==true)
			{
                  transform.localScale =startScale;
                  isPulsing =false;
			      hStep = 0;
			}
 
		 }
	
	}
	
}
