/*
 * Turns the die's touch readouts into per-face press and release calls for subclasses. OnConnect
 * subscribes the die to touch readouts, and onTouchReadout treats bit n of the readout masks as
 * face n+1, calling OnFaceTouch only for enabled faces whose bit changed.
 */
using UnityEngine;

/// <summary>
/// A <see cref="MonoBehaviour"/> class that represents a dice gesture recognizer base that implements all possible dice facets.
/// </summary>
public abstract class DiceTouchGestureBase : DiceGestureRecognizerBase
{
    protected DiceTouchGestureBase()
    {
        // Six slots by default, all false, so no face reports until it is enabled.
        this.EnabledFaces = new bool[6];
    }

    /// <summary>
    /// The dice facets to get touch readouts from.
    /// </summary>
    public bool[] EnabledFaces;

    /// <summary>
    /// The number of dice facets that are being tracked.
    /// </summary>
    public int FacesCount
    {
        get
        {
            // A null EnabledFaces yields zero, so subclasses build empty per-face arrays.
            return (this.EnabledFaces != null) ? this.EnabledFaces.Length : 0;
        }
    }
    
    protected override void OnConnect(DicePlus dicePlus)
    {
        base.OnConnect(dicePlus);

        dicePlus.subscribeTouchReadouts();
    }
    
    protected override void OnDisconnect(DicePlus dicePlus)
    {
        base.OnDisconnect(dicePlus);
    }
    
    public override void onTouchReadout(DicePlus dicePlus, long time, int current, int change, string errorMsg)
    {
        for (int currentFaceId = 0; currentFaceId < this.EnabledFaces.Length; ++currentFaceId)
        {
            // Example: change 0b000100 with current 0b000100 means face 3 was just pressed; with
            // that bit clear in current, it was released.
            int currentFaceFlag = (1 << currentFaceId);
            if (this.EnabledFaces[currentFaceId] && (change & currentFaceFlag) != 0)
            {
                this.OnFaceTouch(dicePlus, currentFaceId + 1, (current & currentFaceFlag) != 0);
            }
        }
    }
    
    protected abstract void OnFaceTouch(DicePlus dicePlus, int faceId, bool pressed);
}
