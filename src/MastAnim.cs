/*
 * On start, tweens MasterMast toward EndRot over AnimTime, using MastEase at both ends, and plays
 * the chains sound a sixth of the way in.
 */
using UnityEngine;
using System.Collections;

public class MastAnim : MonoBehaviour 
{
	public iTween.EaseType MastEase;
	public GameObject MasterMast;
	public float AnimTime=1f;
	public Vector3 StartRot=new Vector3(0f,90f,0f);
	Vector3 EndRot = new Vector3(0f,357f,0f);
	void Start ()
	{
		Tweener.TweenObjectNoScale(MasterMast, MasterMast.transform.position, //Anchor
		                     EndRot, //TargetPosition
		                     MastEase, //EaseIn
		                     MastEase, //EaseOut
		                     AnimTime, //Time
                  0);//Delay

		StartCoroutine(Sound(AnimTime));
	}
	IEnumerator Sound(float delay)
	{		
		// With AnimTime at 1, the sound starts after about 0.17 seconds.
		yield return new WaitForSeconds (delay/6);
		SoundsManager.Instance.PlaySound(SoundsManager.SoundName.CHAINS, 1);
	}
}
