using UnityEngine;

public class LoadNext : MonoBehaviour {

    private float startTime;
    public float loadTime = 4;
	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log(startTime + " " + loadTime + " " + Time.time);
        if (startTime + loadTime < Time.time)
        {
            Application.LoadLevelAsync("MenuPrototype");
        }
	}
}
