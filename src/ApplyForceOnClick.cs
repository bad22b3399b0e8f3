/*
 * Turns finger input into physics pushes. A finger-down raycast pushes the rigidbody it hits along
 * direction and starts a drag. Drag moves then push that body sideways with a speed cap, and
 * finger-up ends the drag. GetWorldPos projects screen points onto the plane z = 0, and drag moves
 * compare against the offset and start position recorded at finger-down.
 */
using UnityEngine;

public class ApplyForceOnClick : MonoBehaviour
{
	public float force = 1500.0f;
	public float dragForce = 100.0f;
	public GameObject camera;
	public GameObject NewGame;

	public Vector3 direction = new Vector3(0.0f, 0.0f, 1.0f);
	public Vector3 dragDirection = new Vector3(1.0f, -2.0f, 0.0f);
	private bool isDragged;
	private GameObject draggedObj;
	public bool isSwitchedAxis;

	/// <summary>
	/// MaxVelocity caps speed along the drag axis, and NGForceCooler divides force for the NewGame
	/// push: 1500 / 4 = 375 by default.
	/// </summary>
	public float MaxVelocity=1.0f, MaxDistance=0.2f, NGForceCooler=4;
	Vector3 dragStartPos;
	Vector3 dragDifference;
	
	void Start(){
		// Without an assigned camera, this object itself must carry the Camera used by the
		// raycasts.
		if(!camera){
			camera = gameObject;
		}
	}
	
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		Ray ray = camera.GetComponent<Camera>().ScreenPointToRay(fingerPos);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit))
		{
			GameObject hitObj = hit.collider.gameObject;
			draggedObj = hitObj;
			Rigidbody hitRb = hitObj.GetComponent<Rigidbody>();
			if (hitObj.name != "MasztMaster" && hitRb)
			{
				hitRb.AddForceAtPosition(force * direction, hit.point);
				//Jezeli grabiony rigidbody jest poza new game
				if(NewGame!=null)NewGame.rigidbody.AddForce(force/NGForceCooler * direction,ForceMode.VelocityChange);
				isDragged = true;

				

				// Offset from the finger's point on the z = 0 plane to the object, so later moves
				// measure from where it was grabbed.
				dragDifference = hitObj.transform.position-GetWorldPos(fingerPos);
				dragStartPos = hitObj.transform.position;
			}
		}
	}
	void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (isDragged && draggedObj != null)
		{
			isDragged = false;
		}
	}
	
	void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos){
		
	}
	
	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (isDragged && draggedObj != null)
		{
				Vector3 pos = GetWorldPos(fingerPos);
			if(isSwitchedAxis){
				//Normalizacja Osi swiatowych
				dragDirection=Vector3.zero;
				// Picks only a z sign: push toward -z while pos.x plus the grab's z offset lies
				// past the start z, otherwise toward +z.
				if(pos.x+dragDifference.z>dragStartPos.z){
					dragDirection.z=-1;
				}else{
					dragDirection.z=1;
				}				
				//Sztuczne ograniczenie predkosci
				if(draggedObj.rigidbody.velocity.z*dragDirection.z<MaxVelocity)draggedObj.rigidbody.AddForce(dragForce * dragDirection, ForceMode.VelocityChange);
			}else{
				//Normalizacja Osi swiatowych
				if(pos.x+dragDifference.x>dragStartPos.x){
					// Only x is rewritten in this branch, so y and z keep their earlier values, by
					// default -2 and 0. With dragForce 100 and x = 1, the velocity change is (100,
					// -200, 0).
					dragDirection.x=1;
				}else{
					dragDirection.x=-1;
				}
				//Sztuczne ograniczenie predkosci
				if(draggedObj.rigidbody.velocity.x*dragDirection.x<MaxVelocity)draggedObj.rigidbody.AddForce(dragForce * dragDirection, ForceMode.VelocityChange);
			}
		}
	}

	//Bardzo przydatna funkcja
	public Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = camera.GetComponent<Camera>().ScreenPointToRay(screenPos);
		float travel;
		// Solves origin.z + travel * direction.z = 0. A camera at z = -10 with direction.z = 0.5
		// gives travel 20, and a ray parallel to the plane gives a point at infinity.
		if (ray.direction.z != 0)
			travel = -ray.origin.z / ray.direction.z;
		else
			travel = System.Single.PositiveInfinity;
		return ray.GetPoint(travel);
	}

	
	void OnEnable()
	{
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
	}
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
	}
	/// <summary>
	/// Unsubscribes before destroying, so the FingerGestures events stop calling this instance.
	/// </summary>
	public void DestroyMe(){
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		Destroy(gameObject);
	}

}
