/*
 * Advances the how-to-play pager by one page when this button is clicked.
 */
using UnityEngine;

public class ButtonRight : MonoBehaviour {

    void OnClick()
    {
        HowToPlayManage.instance.ChangeOnePage(1);
    }
}
