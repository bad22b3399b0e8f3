/*
 * On start, has LogoManager pick the logo texture for the current language.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UITexture texture = GetComponent<UITexture>();
        
        if (texture)
        {
            LogoManager.instance.setTexture(texture);
        }
	}
}
