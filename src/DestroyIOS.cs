using UnityEngine;

public class DestroyIOS : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            foreach (Transform child in transform.GetComponentInChildren<Transform>())
            {
                Destroy(child.gameObject);
            }
            Destroy(gameObject);
        }

        Destroy(this);	
    }

    // Update is called once per frame
    void Update()
    {

    }
}
