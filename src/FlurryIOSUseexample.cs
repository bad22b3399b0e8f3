/*
 * Centers a button and connects at start. Each press sends sample plain, timed and parameter
 * events through FlurryManager, which acts only on an iOS device.
 */
using System.Linq;
using UnityEngine;

public class FlurryIOSUseexample : MonoBehaviour 
{	
	Rect btnRect;
	
	void Start()
	{
		// With a 1920-pixel-wide screen this gives (1920 - 100) / 2 = 910.
		btnRect.x = (Screen.width - 100f) / 2;
		btnRect.y = (Screen.height - 50f) / 2;
		btnRect.width = 100;
		btnRect.height = 50;

		FlurryManager.FlurryConnect("YOUR_FLURRY_API_KEY");
	}
	
	void OnGUI()
	{
		//A button to send a group of events to Flurry
		if(GUI.Button(btnRect, "Report Events"))
		{
			reportEvents();
		}
	}
	
	//Sends a number of events to Flurry once the button is released
	private void reportEvents()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			//Warning
			Debug.LogWarning("Note: events will be reported only from device");
		}

		//Simple events
		FlurryManager.logEvent ("helloWorldEvent");
		FlurryManager.logEvent ("helloWorldEventTimed", true);
	
		// Names and values alternate, so the keys become "who,why" and the values "me,test".
		FlurryManager.logEventWihParams ("MyParamsEvent", "who", "me", "why", "test");
		// With no pairs, both joined strings are empty.
		FlurryManager.endTimedEvent ("MyParamsEvent");
		FlurryManager.endTimedEvent ("MyParamsEvent", "hello", "params");
		// Gives keys "hello,sdds" and values "params,sdsds".
		FlurryManager.endTimedEvent ("MyParamsEvent", "hello", "params", "sdds", "sdsds");
	}
}
