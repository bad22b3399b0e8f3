/*
 * Loads the mute flags from PlayerPrefs in Awake. A stored 1 or a missing key means unmuted, and
 * any other stored value means muted.
 */
using UnityEngine;

public class GameSettingsManager : MonoBehaviour {
	public bool muteMusic;
	public bool muteSound;
	
	void Awake () {
		int defaultVal = PlayerPrefs.GetInt("MUSIC", 1);
		muteMusic = (defaultVal==1) ? false : true;
		defaultVal = PlayerPrefs.GetInt("SOUND", 1);
		muteSound = (defaultVal==1) ? false : true;
	}
}
