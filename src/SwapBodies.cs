/*
 * Sets swapBodies on this object's ConfigurableJoint once at start, then removes this component.
 */
using UnityEngine;

public class SwapBodies : MonoBehaviour {    
	void Start () {
        GetComponent<ConfigurableJoint>().swapBodies = true;
        Destroy(this);
	}
		
	void Update () {	
	}
}
