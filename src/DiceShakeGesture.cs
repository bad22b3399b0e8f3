/*
 * Counts strong acceleration spikes from each connected die and sends a shake message once
 * ShakesCount spikes arrive with gaps no longer than MaxDelayBetweenShakes. OnConnect subscribes
 * the die to local accelerometer readouts and creates its counter state. Each readout then reaches
 * CheckShakeGesture through onAccelerometerReadout, which first clears a stale count and then
 * counts a spike. A spike counts only on its rising edge, so a run of high readings adds one
 * shake.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A <see cref="MonoBehaviour"/> class that implements the shake dice gesture.
/// </summary>
public class DiceShakeGesture : DiceGestureRecognizerBase
{
    /// <summary>
    /// Acceleration threshold.
    /// Above this threshold, a change is recognized that can be a valid part of the shake gesture.
    /// </summary>
    public float AccelerationThreshold = 3000;
    
    /// <summary>
    /// How frequently the accelerometer should be interrogated.
    /// </summary>
    public int AccelerometerFrequency = 30;
    
    /// <summary>
    /// Maximum seconds to wait between shakes.
    /// </summary>
    public float MaxDelayBetweenShakes = 0.25f;
    
    /// <summary>
    /// The number of shakes needed to recognize the gesture.
    /// </summary>
    public int ShakesCount = 6;
    
    private Dictionary<DicePlus, ShakeGestureData> connectedDiceShakeData;
    
    protected void Awake()
    {
        base.Awake();
        
        this.connectedDiceShakeData = new Dictionary<DicePlus, ShakeGestureData>();
    }

    /// <summary>Gets the name of the default event message that will be sent when the gesture is recognized.</summary>
    /// <returns>The event message name.</returns>
    public override string GetDefaultEventMessageName()
    {
        return "OnDiceShake";
    }

    protected override void OnConnect(DicePlus dicePlus)
    {
        base.OnConnect(dicePlus);

        // The frequency is clamped into 1..60, so a zero or oversized value still gives a valid
        // subscription, e.g. 0 becomes 1 and 100 becomes 60.
        dicePlus.subscribeAccelerometerReadouts(Mathf.Clamp(this.AccelerometerFrequency, 1, 60), DicePlusConnector.AccelerometerReadoutType.LOCAL);
        this.connectedDiceShakeData[dicePlus] = new ShakeGestureData();
    }
    
    protected override void OnDisconnect(DicePlus dicePlus)
    {
        this.connectedDiceShakeData.Remove(dicePlus);

        base.OnDisconnect(dicePlus);
    }

    private void CheckShakeGesture(DicePlus dicePlus, Vector3 acceleration)
    {
        ShakeGestureData shakeData = null;
        if (!this.connectedDiceShakeData.TryGetValue(dicePlus, out shakeData) || shakeData == null)
            return;

        this.ConditionalResetShakeGesture(dicePlus, shakeData);
            
        // Comparing squared values avoids a square root; with the default 3000 the vector's length
        // must exceed 3000.
        if (acceleration.sqrMagnitude > this.AccelerationThreshold*this.AccelerationThreshold)
        {
            // WasShaken makes this a rising-edge count. Example: with ShakesCount 6, the sixth
            // separate spike sends the message and restarts the count at zero.
            if (!shakeData.WasShaken && ++shakeData.CurrentShakesCount >= this.ShakesCount)
            {
                this.SendGestureMessage(new DiceShakeGestureEventArgs(dicePlus, this));
                shakeData.CurrentShakesCount = 0;
            }
            // The timestamp moves on every high reading, so the allowed gap is measured from the
            // end of the last spike.
            shakeData.LastShakeTimestamp = Time.realtimeSinceStartup;
            shakeData.WasShaken = true;
        }
        else
        {
            shakeData.WasShaken = false;
        }
    }
    
    private void ConditionalResetShakeGesture(DicePlus dicePlus, ShakeGestureData currentDiceShakeData)
    {
        // Example: last spike at 5.0 with MaxDelayBetweenShakes 0.25, a readout at 5.3 clears a
        // count of 4; a zero count also refreshes the timestamp, but only the delay ends a spike.
        bool timedOut = (Time.realtimeSinceStartup - currentDiceShakeData.LastShakeTimestamp) > this.MaxDelayBetweenShakes;
        if (currentDiceShakeData.CurrentShakesCount == 0 || timedOut)
        {
            currentDiceShakeData.CurrentShakesCount = 0;
            currentDiceShakeData.LastShakeTimestamp = Time.realtimeSinceStartup;
            if (timedOut)
                currentDiceShakeData.WasShaken = false;
        }
    }

    public override void onAccelerometerReadout(DicePlus dicePlus, long time, Vector3 v, int type, string errorMsg)
    {
        // Recognition is skipped entirely when any of the three settings is zero or negative.
        if (this.AccelerationThreshold > 0 && this.MaxDelayBetweenShakes > 0 && this.ShakesCount > 0)
        {
            this.CheckShakeGesture(dicePlus, v);
        }
    }

    private class ShakeGestureData
    {
        public int CurrentShakesCount;
        public float LastShakeTimestamp;
        public bool WasShaken;
    }
}
