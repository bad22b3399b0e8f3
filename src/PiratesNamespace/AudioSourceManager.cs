using UnityEngine;

namespace PiratesNamespace {
public class AudioSourceManager : MonoBehaviour {

	AudioSource[] audio;

	void OnEnable () {
		audio = GetComponents<AudioSource> ();

		foreach (AudioSource a in audio) {
			if (SoundsManager.isSoundOn) {
			    a.mute = false;
			}
			else {
			    a.mute = true;
			}
		}
	}
}
}
