/*
 * Cycles the options pirate between idle and one of three routines: a table-shaking punch, a relax
 * pose held and then played backward, and a dance. Enabling it picks a routine at once. Each
 * routine cancels any pending pick, returns to idle when done and schedules the next pick ten
 * seconds later. Disabling it stops everything and resets to idle.
 */
using UnityEngine;
using System.Collections;

public class OptionsPirateAnim : MonoBehaviour {
	
	void StartAnim()
	{
		
		TableShaker();
	}
	
	
	void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();
		animation.clip = animation.GetClip("OptionsPirateAnimIdle");
		animation.Play();
	}
	
	void OnEnable()
	{
		
		animation.clip = animation.GetClip("OptionsPirateAnimIdle");
		animation.Play();
		StartAnim();
	}
	
	

	int lastAnimNum = 1;
	void TableShaker()
	{
		// Skips the pick while the object is inactive in the hierarchy, where coroutines cannot be
		// started.
		if(!gameObject.activeInHierarchy)
			return;
			 
		// Rerolls until the pick differs from the last one, and since lastAnimNum starts at 1 the
		// first pick is the punch or the dance.
		int rand = Random.Range(0, 3);
		while(lastAnimNum == rand)
		{
			rand = Random.Range(0, 3);
		}
		
		lastAnimNum = rand;
		
		switch(rand)
		{
			case 0:
				StartCoroutine(TableShake());
				break;
			case 1:
				StartCoroutine(Relax());
				break;
			case 2:
				StartCoroutine(Dance());
			break;
		}
	}
	
	public GameObject tableObj;
	public Animation table;
	public AnimationClip tableShake;
	public float shakeAmount = 0.05f;
	public float shakeDuration = 0.2f;
	public float tableShakeSpeedModifier = 1f;
	public float tableShakeDelay = 1f;
	
	IEnumerator TableShake()
	{
		CancelInvoke("TableShaker");
		
		float animLength = animation.GetClip("OptionsPirateAnimPunch").length;
		
		animation.clip = animation.GetClip("OptionsPirateAnimPunch");
		animation.Play();
		
		yield return new WaitForSeconds(tableShakeDelay);
		
		if(table)
		{
			if(tableShake)
			{
				table.AddClip(tableShake,tableShake.name);
				table.clip = tableShake;
				table[tableShake.name].speed = tableShakeSpeedModifier;
				table.Play();
			}
			
			ShakeObject.Shake(tableObj, shakeAmount, shakeDuration);
		}
		
		// Waits out the rest of the punch clip, so a 2 s clip with a 1 s delay waits 1 s more.
		yield return new WaitForSeconds(animLength - tableShakeDelay);
		
		animation.clip = animation.GetClip("OptionsPirateAnimIdle");
		animation.Play();
		InvokeRepeating("TableShaker", 10, 10);
	}
	
	IEnumerator Relax()
	{
		CancelInvoke("TableShaker");
		
		animation["OptionsPirateAnimRelax"].speed = 1f;
				
		animation.clip = animation.GetClip("OptionsPirateAnimRelax");
		animation.Play();
		
		yield return new WaitForSeconds(animation.clip.length + 8f);
		
		// Speed -1 started from the clip's end plays the relax pose backward to its start.
		animation["OptionsPirateAnimRelax"].speed = -1f;
		animation["OptionsPirateAnimRelax"].time = (animation["OptionsPirateAnimRelax"].length);
		animation.clip = animation.GetClip("OptionsPirateAnimRelax");
		animation.Play();
		
		yield return new WaitForSeconds(animation.clip.length);
		
		animation.clip = animation.GetClip("OptionsPirateAnimIdle");
		animation.Play();
		InvokeRepeating("TableShaker", 10, 10);
	}
	
	IEnumerator Dance()
	{
		CancelInvoke("TableShaker");
		
		animation.clip = animation.GetClip("OptionsPirateAnim");
		animation.Play();
		
		// Holds for six loops of the dance clip, so a 2 s clip holds for 12 s.
		yield return new WaitForSeconds(6 * animation.clip.length);
		
		animation.clip = animation.GetClip("OptionsPirateAnimIdle");
		animation.Play();
		InvokeRepeating("TableShaker", 10, 10);
	}
}
