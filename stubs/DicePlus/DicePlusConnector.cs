// Stand-in for the DICE+ SDK's DicePlusConnector (Bluetooth die plug-in): a hidden, scene-surviving object that connects the
// host's die and tells the registered IDicePlusConnectorListener's; the host drives the die with the Host* methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DicePlusConnector : MonoBehaviour
{
    [Flags]
    public enum LedFace { NONE = 0, LED_1 = 1, LED_2 = 2, LED_3 = 4, LED_4 = 8, LED_5 = 16, LED_6 = 32, ALL = 63 }
    public enum DieMode { STILL, SHAKING }
    public enum AnimationType { STOP }
    public enum AccelerometerReadoutType { RAW, LOCAL }
    public enum FaceNumber { NONE, FACE_1, FACE_2, FACE_3, FACE_4, FACE_5, FACE_6 }

    static DicePlusConnector instance;
    readonly List<IDicePlusConnectorListener> listeners = new List<IDicePlusConnectorListener>();

    // The connected die, or null.
    public DicePlus die;

    public static DicePlusConnector Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("DicePlusConnector");
                DontDestroyOnLoad(go);
                go.AddComponent<DicePlusConnector>();
            }
            return instance;
        }
    }

    internal static long Now { get { return (long)(Time.realtimeSinceStartup * 1000f); } }

    // True for a destroyed Unity object.
    internal static bool Gone(object o) { return o is UnityEngine.Object u && u == null; }

    protected void Awake()
    {
        instance = this;
    }

    public void registerListener(IDicePlusConnectorListener l)
    {
        if (!listeners.Contains(l)) listeners.Add(l);
    }

    IDicePlusConnectorListener[] Connected()
    {
        listeners.RemoveAll(Gone);
        return listeners.ToArray();
    }

    protected void Update()
    {
        DicePlus d = die;
        if (d == null || !d.ledRunning || Time.realtimeSinceStartup < d.ledEnd) return;
        d.ledRunning = false;
        d.ledAnimation = "STOP";
        d.ledMask = LedFace.NONE;
        if (d.ledSub)
            foreach (EmptyDicePlusListener l in d.Listeners()) l.onLedState(d, Now, LedFace.NONE, d.animationId, 0, null);
    }

    // Host: a die connects.
    public void HostConnect()
    {
        if (die != null) return;
        die = new DicePlus();
        foreach (IDicePlusConnectorListener l in Connected()) l.onConnectionEstablished(die);
    }

    // Host: the die's connection is lost.
    public void HostLoseConnection()
    {
        DicePlus d = die;
        if (d == null) return;
        d.connected = false;
        die = null;
        foreach (IDicePlusConnectorListener l in Connected()) l.onConnectionLost(d);
    }

    // Host: the die is rolled to face (1-6); its LEDs play the 3 s roll animation.
    public void HostRoll(int face)
    {
        DicePlus d = die;
        if (d == null) return;
        d.Led("ROLL", LedFace.ALL, new Color(1f, 1f, 1f, 1f), 3000);
        foreach (EmptyDicePlusListener l in d.Listeners()) l.onRoll(d, Now, 1000, face, 0, null);
    }

    // Host: the face on top (0 = none).
    public void HostFace(int face)
    {
        DicePlus d = die;
        if (d != null && d.faceSub)
            foreach (EmptyDicePlusListener l in d.Listeners()) l.onFaceReadout(d, Now, face, null);
    }

    // Host: the touched faces now (bit i = face i + 1).
    public void HostTouch(int mask)
    {
        DicePlus d = die;
        if (d == null) return;
        int change = mask ^ d.touch;
        d.touch = mask;
        if (d.touchSub)
            foreach (EmptyDicePlusListener l in d.Listeners()) l.onTouchReadout(d, Now, mask, change, null);
    }

    // Host: one accelerometer readout (in mg; resting is about 1000).
    public void HostAccelerometer(Vector3 v)
    {
        DicePlus d = die;
        if (d != null && d.accSub)
            foreach (EmptyDicePlusListener l in d.Listeners()) l.onAccelerometerReadout(d, Now, v, (int)d.accelerometerType, null);
    }

    // Host: a shake: eight strong jolts, each followed by a resting readout.
    public void HostShake()
    {
        for (int i = 0; i < 8; i++)
        {
            HostAccelerometer(new Vector3(0f, 4000f, 0f));
            HostAccelerometer(new Vector3(0f, 0f, 1000f));
        }
    }
}
