using UnityEngine;

public class ButtonFinish : MonoBehaviour {
    public GameObject HowToPlay;
    public GameObject MainMenu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        HowToPlay.SetActive(false);
        MainMenu.SetActive(true);
    }
}
