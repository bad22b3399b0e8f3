/*
 * Hides the parent object, and this button with it, when clicked.
 */
using UnityEngine;

public class Close : MonoBehaviour {

    void OnClick()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
