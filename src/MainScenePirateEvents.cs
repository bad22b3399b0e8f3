/*
 * Drives the main menu pirate: it plays the idle clip, fires the left or right particle burst with
 * a shot sound, and plays one of three random clips, never the same one twice in a row.
 */
using UnityEngine;

public class MainScenePirateEvents : MonoBehaviour
{
	public ParticleSystem particlesLeft;
	public ParticleSystem particlesRight;
	int lastAnim=10;
	public void Idle()
	{
		animation.clip = animation.GetClip("MainMenuPirateIdle");
		animation.Play();
	}
	public void ShootLeft()
	{
		// A side with no particle system assigned does nothing, not even the sound.
		if(particlesLeft)
		{
			SoundsManager.Instance.PlaySound(SoundsManager.SoundName.MAIN_MENU_PIRATE_SHOOT, 1);
			particlesLeft.Play();
		}
	}
	public void ShootRight()
	{
		if(particlesRight)
		{
			SoundsManager.Instance.PlaySound(SoundsManager.SoundName.MAIN_MENU_PIRATE_SHOOT, 1);
			particlesRight.Play();
		}
	}
	public void ChooseAnim()
	{
		// Integer Range excludes the max, so picks run from 0 to 2, and since lastAnim starts at
		// 10 the first pick is never rerolled.
		int randomAnim = Random.Range(0, 3);
		while(lastAnim == randomAnim)
			randomAnim = Random.Range(0, 3);
		
		lastAnim = randomAnim;
		
		switch(randomAnim)
		{
			case 0:
				animation.clip = animation.GetClip("MainMenuPirateShoot1");
				animation.Play();
				break;
			case 1:
				animation.clip = animation.GetClip("MainMenuPirateBored1");
				animation.Play();
				break;
			case 2:
				animation.clip = animation.GetClip("MainMenuPirateWeaponSwingle");
				animation.Play();
				break;
			default:
				break;
		}
	}
}
