// Stand-in for the DICE+ SDK's WidgetEventDispather (Bluetooth die plug-in, name as the SDK spells it): reports the connection
// widget's info window to the registered listeners; the host opens and closes the window.
using System.Collections.Generic;

public class WidgetEventDispather
{
    public static readonly WidgetEventDispather Instance = new WidgetEventDispather();

    readonly List<WidgetEventListener> listeners = new List<WidgetEventListener>();

    public void registerListener(WidgetEventListener l)
    {
        if (!listeners.Contains(l)) listeners.Add(l);
    }

    // Host: the info window opens (true) or closes (false).
    public void HostInfoWindow(bool enabled)
    {
        listeners.RemoveAll(DicePlusConnector.Gone);
        foreach (WidgetEventListener l in listeners.ToArray()) l.onInfoWindowStateChange(enabled);
    }
}
