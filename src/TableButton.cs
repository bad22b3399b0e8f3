using UnityEngine;

// A 3D menu item pressed by touch: a tap on it through the 3D menu camera runs its MainMenuButtons
// (whose NGUI OnClick skips items that have a TableButton).
public class TableButton : MonoBehaviour
{
    void OnEnable()
    {
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    void OnDisable()
    {
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    void FingerGestures_OnTap(Vector2 fingerPos)
    {
        Camera cam = MainMenuManager.instance.Camera3d;
        RaycastHit hit;
        if (cam.enabled && Physics.Raycast(cam.ScreenPointToRay(fingerPos), out hit) && hit.collider.gameObject == gameObject)
            GetComponent<MainMenuButtons>().ClickedByFingerGestures();
    }
}
