using System;
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
    public GameObject MainMenu;
    private bool wasDisplayed;
    // Use this for initialization
    void Start()
    {
        wasDisplayed = Convert.ToBoolean(PlayerPrefs.GetInt("wasDisplayed", 0));
        if(wasDisplayed){
            gameObject.SetActive(false);
            MainMenu.SetActive(true);
        }
        PlayerPrefs.SetInt("wasDisplayed", 1);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
