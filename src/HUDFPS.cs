/*
 * Shows frames per second, averaged over each updateInterval and drawn at the top left.
 */
using System;
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum;
	private int frames;
	private float timeleft;
	private UILabel label;
	
	private float fps;
	
	private void Start()
	{
		timeleft = updateInterval;
	}
	
	private void Update()
	{      
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		frames++;
		
		if(timeleft <= 0.0)
		{
			// Averages the per-frame rates: 30 frames of 1/60 s give 1800/30 = 60.
			fps = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
	
	private void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 100, 20), System.String.Format("{0:F2} FPS", fps));
	}
}
