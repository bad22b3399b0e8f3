using System;
using UnityEngine;

// The colour picker a played Barge shows: its children are named after the colours (Blue, Red,
// Yellow, Green, Violet) and have colliders; a human's tap on one gives the barge that colour.
public class ColorChoice : MonoBehaviour
{
    public Barge barge;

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
        if (barge == null || GameManager.instance.isPause || GameManager.instance.CurrentTurn.phase.TurningPlayer.isCpu)
            return;
        RaycastHit hit;
        if (Physics.Raycast(GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos), out hit)
            && hit.collider.transform.parent == transform)
        {
            Barge b = barge;
            barge = null;
            Destroy(gameObject);
            b.chooseColor((CardColor)Enum.Parse(typeof(CardColor), hit.collider.gameObject.name));
        }
    }
}
