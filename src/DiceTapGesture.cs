/*
 * Sends a tap message for a die face released no later than MaxDelayBetweenTouches seconds after
 * it was pressed. OnConnect gives each connected die a per-face array of press times, and
 * OnFaceTouch writes the time on press and compares against it on release.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A <see cref="MonoBehaviour"/> class that implements the tap (touch&release) dice gesture.
/// Each Dice face is tracked as a possible tap area.
/// </summary>
public class DiceTapGesture : DiceTouchGestureBase
{
    /// <summary>
    /// The maximum seconds between press-release actions in order to recognize a valid tap gesture.
    /// </summary>
    public float MaxDelayBetweenTouches = 0.25f;
    
    /// <summary>
    /// Last press time per face at index face id minus one; zero until that face is first pressed.
    /// </summary>
    private Dictionary<DicePlus, float[]> connectedDiceTouchTimestamp;

    protected void Awake()
    {
        base.Awake();
        
        this.connectedDiceTouchTimestamp = new Dictionary<DicePlus, float[]>();
    }

    /// <summary>Gets the name of the default event message that will be sent when the gesture is recognized.</summary>
    /// <returns>The event message name.</returns>
    public override string GetDefaultEventMessageName()
    {
        return "OnDiceTap";
    }

    protected override void OnConnect(DicePlus dicePlus)
    {
        base.OnConnect(dicePlus);

        this.connectedDiceTouchTimestamp[dicePlus] = new float[this.FacesCount];
    }
    
    protected override void OnDisconnect(DicePlus dicePlus)
    {
        this.connectedDiceTouchTimestamp.Remove(dicePlus);

        base.OnDisconnect(dicePlus);
    }
    
    protected override void OnFaceTouch(DicePlus dicePlus, int faceId, bool pressed)
    {
        float[] currentDiceTouchTimestamp = null;
        // Ignores readouts from an unknown die or a face id beyond the array.
        if (!this.connectedDiceTouchTimestamp.TryGetValue(dicePlus, out currentDiceTouchTimestamp) || currentDiceTouchTimestamp == null || currentDiceTouchTimestamp.Length < faceId)
        {
            return;
        }

        if (pressed)
        {
            currentDiceTouchTimestamp[faceId - 1] = Time.realtimeSinceStartup;
        }
        else if ((Time.realtimeSinceStartup - currentDiceTouchTimestamp[faceId - 1]) <= this.MaxDelayBetweenTouches)
        {
            this.SendGestureMessage(new DiceTapGestureEventArgs(dicePlus, this, faceId));
        }
    }
}
