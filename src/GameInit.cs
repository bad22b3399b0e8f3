using UnityEngine;

public class GameInit : MonoBehaviour {
    public GameObject MainMenu;
    public GameObject HowToPLay;
    public GameObject PauseMenu;
    public GameObject InGameMenu;
	// Use this for initialization
	void Start () {
        MainMenu.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
