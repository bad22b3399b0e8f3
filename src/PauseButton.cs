/*
 * Scene-wide access point, found lazily, for showing or hiding the in-game menu object; both
 * methods do nothing when mainMenu is unassigned.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
    private static PauseButton Instance;
    public GameObject mainMenu;
    public static PauseButton instance
    {
        get
        {
            if (Instance == null)
                Instance = FindObjectOfType(typeof(PauseButton)) as PauseButton;

            return Instance;
        }
    }

    public void InMenuOff(){
        if(mainMenu){
            mainMenu.SetActive(false);
        }
    }
    public void InMenuOn(){
        if(mainMenu){
            mainMenu.SetActive(true);
        }
    }
}
