/*
 * On each enable, mutes or unmutes every AudioSource on this GameObject to match
 * SoundsManager.isSoundOn.
 */
using UnityEngine;

namespace PiratesNamespace {
public class AudioSourceManager : MonoBehaviour {

	AudioSource[] sources;

	void OnEnable () {
		sources = GetComponents<AudioSource> ();

		foreach (AudioSource source in sources) {
			if (SoundsManager.isSoundOn) {
			    source.mute = false;
			}
			else {
			    source.mute = true;
			}
		}
	}
}
}
