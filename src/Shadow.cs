using UnityEngine;

// A card's or coin's shadow: it spreads while the object is lifted by a drag and shrinks back on the drop.
public class Shadow : MonoBehaviour
{
    public float liftScale = 1.2f;
    private bool lifted;

    public void Drag()
    {
        if (!lifted)
        {
            lifted = true;
            transform.localScale *= liftScale;
        }
    }

    public void Drop()
    {
        if (lifted)
        {
            lifted = false;
            transform.localScale /= liftScale;
        }
    }
}
