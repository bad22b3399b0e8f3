/*
 * Base of the DICE+ gesture recognizers. Awake registers the recognizer with the connector, which
 * then reports each die that connects (OnConnect, after the recognizer listens to the die's
 * readouts) or is lost (OnDisconnect). A recognized gesture is sent as a Unity message named by
 * GetDefaultEventMessageName to EventMessageTarget, or to the recognizer's own GameObject.
 */
using UnityEngine;

/// <summary>
/// A <see cref="MonoBehaviour"/> class that is the base of the dice gesture recognizers.
/// </summary>
public abstract class DiceGestureRecognizerBase : EmptyDicePlusListener, IDicePlusConnectorListener
{
    /// <summary>
    /// The object that receives the gesture messages; the recognizer's own GameObject when not set.
    /// </summary>
    public GameObject EventMessageTarget;

    protected void Awake()
    {
        DicePlusConnector.Instance.registerListener(this);
    }

    /// <summary>Gets the name of the default event message that will be sent when the gesture is recognized.</summary>
    public abstract string GetDefaultEventMessageName();

    protected virtual void OnConnect(DicePlus dicePlus)
    {
    }

    protected virtual void OnDisconnect(DicePlus dicePlus)
    {
    }

    protected void SendGestureMessage(object args)
    {
        GameObject target = (EventMessageTarget != null) ? EventMessageTarget : gameObject;
        target.SendMessage(GetDefaultEventMessageName(), args, SendMessageOptions.DontRequireReceiver);
    }

    public void onConnectionEstablished(DicePlus dicePlus)
    {
        dicePlus.registerListener(this);
        OnConnect(dicePlus);
    }

    public void onConnectionLost(DicePlus dicePlus)
    {
        OnDisconnect(dicePlus);
    }
}
