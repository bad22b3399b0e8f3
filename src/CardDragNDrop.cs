using UnityEngine;

// DragNDrop of a card: the card follows the finger at its own distance from the camera; the drop
// targets and the return are DragNDrop's.
public class CardDragNDrop : DragNDrop
{
    protected override void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (isDragged)
        {
            Camera cam = GameManager.getInstance().CurrentCamera;
            float depth = cam.WorldToScreenPoint(transform.position).z;
            transform.position = cam.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, depth));
        }
        base.FingerGestures_OnDragMove(fingerPos, delta);
    }
}
