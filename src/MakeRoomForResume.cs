/*
 * Hides this object in Start; ActivateObj offsets both buttons' local positions and tween
 * endpoints together.
 */
using UnityEngine;

public class MakeRoomForResume : MonoBehaviour 
{
	public GameObject NewGame;
	public GameObject Options;
	bool once = false;
	
	void Update () 
	{
		
	}
	
	void Start()
	{
		gameObject.SetActive(false);
	}
	
	public void ActivateObj()
	{
		// Repeat calls do nothing, so the offset applies once.
		if(!once)
		{
			once = true;
			
			Vector3 moveVector = new Vector3(0f, -90f, 0f);
			
			TweenPosition tp = NewGame.GetComponent<TweenPosition>();
			if(tp)
			{
				// Without this, replaying the tween would put the button back at its old place.
				tp.from += moveVector;
				tp.to += moveVector;
			}
			NewGame.transform.localPosition += moveVector;
			
			tp = Options.GetComponent<TweenPosition>();
			if(tp)
			{
				tp.from += moveVector;
				tp.to += moveVector;
			}
			Options.transform.localPosition += moveVector;
		}
	}
}
