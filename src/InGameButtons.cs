/*
 * Handles the pause-menu buttons, telling them apart by the GameObject's name; names other than
 * Cancel and Restart do nothing.
 */
using UnityEngine;

public class InGameButtons : MonoBehaviour {

    public GameObject Menu;
    public GameObject MenuResume;

    void OnClick()
    {
        switch (name)
        {
            case "Cancel":
                GameManager.instance.isPause = false;
                
                // Cancel resumes every sequence stored in GameManager's paused list and then
                // clears the list, so none is resumed twice.
                if (GameManager.instance.pausedSequences.Count > 0)
                {
                    foreach (var sequence in GameManager.instance.pausedSequences)
                    {
                        sequence.Play();
                    }
                    GameManager.instance.pausedSequences.Clear();
                }
                PauseButton.instance.InMenuOff();
                
                break;
            case "Restart":
                GameManager.instance.isPause = false;

                PauseButton.instance.InMenuOff();
                // Restart unpauses, hides the pause menu and shows Menu and MenuResume, then calls
                // ActivateObj on MenuResume's MakeRoomForResume.
                Menu.SetActive(true);
                MenuResume.SetActive(true);
                MenuResume.GetComponent<MakeRoomForResume>().ActivateObj();


                break;
        }
    }
}
