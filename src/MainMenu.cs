using UnityEngine;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ActivateMainMenu()
    {
        GameManager.getInstance().MainMenu.SetActive(false);

        gameObject.SetActive(true);
    }
    public void DeactivateMainMenu()
    {
        gameObject.SetActive(false);
    }

}
