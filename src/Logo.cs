using UnityEngine;

public class Logo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UITexture text = GetComponent<UITexture>();
        
        if (text)
        {
            LogoManager.instance.setTexture(text);
        }
	}
}
