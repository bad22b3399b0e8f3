using UnityEngine;

public class LoadNext : MonoBehaviour {

    private float startTime;
    public float loadTime = 4;
    private bool isLoading;
	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log(startTime + " " + loadTime + " " + Time.time);
        if (!isLoading && startTime + loadTime < Time.time)
        {
            isLoading = true;
            Application.LoadLevelAsync("MenuPrototype");
        }
	}
}
