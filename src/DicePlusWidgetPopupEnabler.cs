/*
 * Turns off touch input to the menu while an info window is shown and turns it back on when the
 * window closes. Start registers this object with the widget event dispatcher, and
 * onInfoWindowStateChange then toggles the FingerGestures component and the colliders found under
 * the object named Menu.
 */
using UnityEngine;

public class DicePlusWidgetPopupEnabler : MonoBehaviour, WidgetEventListener
{
	private FingerGestures fingerGestures;
	private GameObject Menu;
	
	void Start()
	{
		WidgetEventDispather.Instance.registerListener(this);
	}
	
	public void onInfoWindowStateChange(bool enabled)
	{
		// Both lookups run only while the fields are null, so after the first callback the found
		// objects are reused.
		if(fingerGestures == null)
		{
			fingerGestures = FindObjectOfType( typeof(FingerGestures) ) as FingerGestures;
		}
		if(Menu == null)
		{
			Menu = GameObject.Find("Menu");
		}
		if(enabled)
		{
			fingerGestures.enabled = false;
			foreach(MonoBehaviour behaviour in Menu.GetComponentsInChildren<MonoBehaviour>())
			{
				if(behaviour.collider)
				{
					behaviour.collider.enabled = false;
				}
			}
		}
		else
		{
			fingerGestures.enabled = true;
			foreach(MonoBehaviour behaviour in Menu.GetComponentsInChildren<MonoBehaviour>())
			{
				if(behaviour.collider)
				{
					behaviour.collider.enabled = true;
				}
			}
		}
	}
	
	public void onWidgetDraggingStart()
	{
	}
	
	public void onWidgetDraggingEnd()
	{
	}
	
	public void onWidgetStateChange(bool hidden)
	{
	}
}
