/*
 * Records the object's local pose on Awake and restores it whenever the object is disabled or
 * enabled, zeroing its velocities on disable.
 */
using UnityEngine;

public class ChainTransformReset : MonoBehaviour {

	private Vector3 pos;
	private Quaternion rot;

	void Awake(){
		pos = transform.localPosition;
		rot = transform.localRotation;
	}

	void OnDisable(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		transform.localPosition = pos;
		transform.localRotation = rot;
	}

	void OnEnable(){
		transform.localPosition = pos;
		transform.localRotation = rot;
	}

}
