/*
 * Turns the how-to-play pager back one page when this button is clicked.
 */
using UnityEngine;

public class ButtonLeft : MonoBehaviour {

    void OnClick()
    {
        HowToPlayManage.instance.ChangeOnePage(-1);
    }
}
