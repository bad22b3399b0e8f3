// Stand-in for the DICE+ SDK's DicePlus (Bluetooth die plug-in): one connected die, driven by the host through DicePlusConnector.
// It keeps its listeners, readout subscriptions (per die), mode and LED animation; an animation's end is reported by
// onLedState with mask 0 (DicePlusConnector.Update).
using System.Collections.Generic;
using UnityEngine;

public class DicePlus
{
    internal bool connected = true;
    internal bool ledSub, touchSub, faceSub, accSub;
    internal int touch;
    internal bool ledRunning;
    internal float ledEnd;
    internal long animationId;
    readonly List<EmptyDicePlusListener> listeners = new List<EmptyDicePlusListener>();

    public DicePlusConnector.DieMode mode;
    public DicePlusConnector.AccelerometerReadoutType accelerometerType;
    // The running LED animation ("fade", "blink", "ROLL", "STOP" when dark), its faces and colour.
    public string ledAnimation = "STOP";
    public DicePlusConnector.LedFace ledMask;
    public Color ledColor;

    public bool hasConnectionEstabilished() { return connected; }

    public void registerListener(EmptyDicePlusListener l)
    {
        if (!listeners.Contains(l)) listeners.Add(l);
    }

    public void subscribeLedState() { ledSub = true; }
    public void subscribeTouchReadouts() { touchSub = true; }
    public void subscribeFaceReadouts() { faceSub = true; }
    public void subscribeAccelerometerReadouts() { accSub = true; }
    public void subscribeAccelerometerReadouts(int freq, DicePlusConnector.AccelerometerReadoutType type) { accSub = true; accelerometerType = type; }
    public void unsubscribeAccelerometerReadouts() { accSub = false; }

    public void runFadeAnimation(DicePlusConnector.LedFace mask, int priority, Color c, int fadeIn, int fadeOut)
    {
        Led("fade", mask, c, fadeIn + fadeOut);
    }

    public void runBlinkAnimation(DicePlusConnector.LedFace mask, int priority, Color c, int ledOn, int ledOff, int blinks)
    {
        Led("blink", mask, c, (ledOn + ledOff) * blinks);
    }

    // STOP: the LEDs go dark at once.
    public void runStandardAnimation(DicePlusConnector.LedFace mask, int priority, DicePlusConnector.AnimationType t)
    {
        Led(t.ToString(), 0, new Color(1f, 1f, 1f, 1f), 0);
    }

    public void setMode(DicePlusConnector.DieMode m) { mode = m; }

    // A new animation replaces the running one; it ends after ms milliseconds.
    internal void Led(string name, DicePlusConnector.LedFace mask, Color c, int ms)
    {
        ledAnimation = name;
        ledMask = mask;
        ledColor = c;
        ledEnd = Time.realtimeSinceStartup + ms / 1000f;
        ledRunning = true;
        animationId++;
    }

    internal EmptyDicePlusListener[] Listeners()
    {
        listeners.RemoveAll(DicePlusConnector.Gone);
        return listeners.ToArray();
    }
}
