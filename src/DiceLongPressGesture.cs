/*
 * Detects a die face held down for at least MinTimeToActivate seconds and sends one press message
 * when the hold reaches that time, then a matching release message when the face lifts or the die
 * disconnects. OnConnect builds one state record per tracked face, OnFaceTouch (driven by the base
 * class's touch readouts) stamps presses and handles releases, and Update polls every frame
 * because the hold time can pass with no new readout. All state lives in a dictionary keyed by the
 * DicePlus instance, created in Awake.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A <see cref="MonoBehaviour"/> class that implements the long-press (tap and hold) dice gesture.
/// Each Dice face is tracked as a possible long-press area.
/// </summary>
public class DiceLongPressGesture : DiceTouchGestureBase
{
    /// <summary>
    /// The minimum seconds a face should be down in order to recognize a valid long-press gesture.
    /// </summary>
    public float MinTimeToActivate = 0.75f;
    
    /// <summary>
    /// Maps each connected die to an array indexed by face id minus one; filled in OnConnect and
    /// emptied in OnDisconnect.
    /// </summary>
    private Dictionary<DicePlus, LongPressGestureData[]> connectedDiceFacePressData;

    protected void Awake()
    {
        base.Awake();
        
        this.connectedDiceFacePressData = new Dictionary<DicePlus, LongPressGestureData[]>();
    }
    
    protected void Update()
    {
        foreach (KeyValuePair<DicePlus, LongPressGestureData[]> currentConnectedDiceEntry in this.connectedDiceFacePressData)
        {
            LongPressGestureData[] currentDiceFacePressData = currentConnectedDiceEntry.Value;
            for (int currentDiceFaceId = 0; currentDiceFaceId < currentDiceFacePressData.Length; ++currentDiceFaceId)
            {
                LongPressGestureData currentFacePressData = currentDiceFacePressData[currentDiceFaceId];
                // Fires once per hold, because WasActivated blocks repeats until a release or a
                // new press clears it. Example: a press at 10.0 with MinTimeToActivate 0.75 sends
                // the message on the first frame at or after 10.75.
                if (currentFacePressData != null
                    && currentFacePressData.IsPressed && !currentFacePressData.WasActivated
                    && (Time.realtimeSinceStartup - currentFacePressData.Timestamp) >= this.MinTimeToActivate)
                {
                    // Face ids sent out are one-based, so index 0 is face 1; true marks the press
                    // event, while ConditionalSendReleaseMessage sends false.
                    this.SendGestureMessage(new DiceLongPressGestureEventArgs(currentConnectedDiceEntry.Key, this, currentDiceFaceId + 1, true));
                    currentFacePressData.WasActivated = true;
                }
            }
        }
    }
    
    /// <summary>Gets the name of the default event message that will be sent when the gesture is recognized.</summary>
    /// <returns>The event message name.</returns>
    public override string GetDefaultEventMessageName()
    {
        return "OnDiceLongPress";
    }
    
    protected override void OnConnect(DicePlus dicePlus)
    {
        base.OnConnect(dicePlus);

        // Sized by FacesCount, the length of EnabledFaces, rather than by the enabled faces alone,
        // so a face id maps straight to an index.
        LongPressGestureData[] currentDiceFacePressData = new LongPressGestureData[this.FacesCount];
        for (int currentDiceFaceId = 0; currentDiceFaceId < currentDiceFacePressData.Length; ++currentDiceFaceId)
        {
            // Every slot is filled, so the null checks in Update and on release never skip a face;
            // IsPressed starts false.
            currentDiceFacePressData[currentDiceFaceId] = new LongPressGestureData(){ Timestamp = Time.realtimeSinceStartup };
        }

        this.connectedDiceFacePressData[dicePlus] = currentDiceFacePressData;
    }
    
    protected override void OnDisconnect(DicePlus dicePlus)
    {
        LongPressGestureData[] currentDiceFacePressData = null;
        if (this.connectedDiceFacePressData.TryGetValue(dicePlus, out currentDiceFacePressData) && currentDiceFacePressData != null)
        {
            for (int currentDiceFaceId = 0; currentDiceFaceId < currentDiceFacePressData.Length; ++currentDiceFaceId)
            {
                // Flushes any held face, so a listener that got a press event also gets its
                // release before this die's state is dropped.
                this.ConditionalSendReleaseMessage(dicePlus, currentDiceFacePressData, currentDiceFaceId + 1);
            }
        }

        this.connectedDiceFacePressData.Remove(dicePlus);

        base.OnDisconnect(dicePlus);
    }
    
    protected override void OnFaceTouch(DicePlus dicePlus, int faceId, bool pressed)
    {
        LongPressGestureData[] currentDiceFacePressData = null;
        // Drops readouts from an unknown die or a face id past the array end, such as face 7 when
        // six faces are tracked.
        if (!this.connectedDiceFacePressData.TryGetValue(dicePlus, out currentDiceFacePressData) || currentDiceFacePressData == null || currentDiceFacePressData.Length < faceId)
        {
            return;
        }

        if (pressed)
        {
            LongPressGestureData currentFacePressData = currentDiceFacePressData[faceId - 1];
            currentFacePressData.IsPressed = true;
            // A new press restarts the hold timer and re-arms activation.
            currentFacePressData.Timestamp = Time.realtimeSinceStartup;
            currentFacePressData.WasActivated = false;
        }
        else
        {
            this.ConditionalSendReleaseMessage(dicePlus, currentDiceFacePressData, faceId);
        }
    }
    
    private void ConditionalSendReleaseMessage(DicePlus dicePlus, LongPressGestureData[] currentDiceFacePressData, int faceId)
    {
        LongPressGestureData currentFacePressData = currentDiceFacePressData[faceId - 1];
        if (currentFacePressData != null && currentFacePressData.IsPressed)
        {
            // A release sends a message only if the press event was sent, so a short touch that
            // never reached the hold time ends silently.
            if (currentFacePressData.WasActivated)
            {
                this.SendGestureMessage(new DiceLongPressGestureEventArgs(dicePlus, this, faceId, false));
            }
            currentFacePressData.IsPressed = false;
            currentFacePressData.WasActivated = false;
        }
    }
    
    private class LongPressGestureData
    {
        public bool IsPressed;
        public float Timestamp;
        public bool WasActivated;
    }
}
