/*
 * Makes a UISprite glow by ping-ponging its alpha between lightMin and lightMax with iTween value
 * tweens, and each half chains to the other while the sprite stays enabled. Every tween step goes
 * through TweenOnUpdateCallBack. Disabling drops the alpha to lightMin and hides the sprite, and
 * re-enabling restarts the loop.
 */
using UnityEngine;
using System.Collections;

public class PlayerGlowAnim : MonoBehaviour {
	
	public UISprite glowSprite;
	public float lightMin;
	public float lightMax = 1f;
	public float animTime = 0.1f;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutSine;
	Color tempColor;
	
	string afterLightUp = "TweenLightDown";
	string afterLightDown = "TweenLightUp";
	
	Hashtable ht = new Hashtable();
	
	void Start()
	{
		tempColor = new Color();
		
		// Without a UISprite on this object the component turns itself off, and otherwise that
		// sprite replaces any assigned glowSprite.
		if(!GetComponent<UISprite>())
		{
			Debug.LogWarning("Cannot Get Component UISprite");
			enabled = false;
			return;
		}
		
		glowSprite = GetComponent<UISprite>();
		TweenLightUp();
	}
	
	void OnDisable()
	{
		if(glowSprite)
		{
			TweenOnUpdateCallBack(lightMin);
			glowSprite.enabled = false;
		}
	}

	void OnEnable()
	{
		// Removes leftover tween components from this object and its children before the loop
		// restarts.
		foreach(iTween i in GetComponentsInChildren<iTween>())
			Destroy(i);
		
		if(glowSprite)
		{
			
			glowSprite.enabled = true;
			TweenLightUp();
		}
	}

	void TweenLightUp()
	{
		// Snaps the alpha to lightMin so each upward half starts from the bottom.
		TweenOnUpdateCallBack(lightMin);
		
		ht.Clear();
		
		ht.Add("onupdate", "TweenOnUpdateCallBack");
		ht.Add("onupdatetarget", gameObject);
		
		if(glowSprite.enabled)
		{
			ht.Add("oncomplete", afterLightUp);
			ht.Add("oncompletetarget", gameObject);
		}
		
		ht.Add("from", lightMin);
		ht.Add("to", lightMax);
		ht.Add("time", animTime);
		ht.Add("easetype", easeType);
		
		iTween.ValueTo(gameObject, ht);
	}

	void TweenLightDown()
	{
		ht.Clear();
		
		ht.Add("onupdate", "TweenOnUpdateCallBack");
		ht.Add("onupdatetarget", gameObject);
		
		if(glowSprite.enabled)
		{
			ht.Add("oncomplete", afterLightDown);
			ht.Add("oncompletetarget", gameObject);
		}
		
		ht.Add("from", lightMax);
		ht.Add("to", lightMin);
		ht.Add("time", animTime);
		ht.Add("easetype", easeType);
		
		iTween.ValueTo(gameObject, ht);
	}

	void TweenOnUpdateCallBack(float lightValue)
	{
		tempColor = glowSprite.color;
		tempColor.a = lightValue;
		glowSprite.color = tempColor;
	}
}
