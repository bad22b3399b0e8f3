using System;
using UnityEngine;

public class HowToPlay : Navigation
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
        else
        {
            NavigateFurther("Main");   // shown over the main menu: Back leads there
        }
        PlayerPrefs.SetInt("wasDisplayed", 1);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
