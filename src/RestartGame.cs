using UnityEngine;

public class RestartGame : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }

    void OnClick()
    {
        GameManager.instance.Restart();
    }
}
