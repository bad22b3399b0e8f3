// Stand-in for the DICE+ SDK's WidgetEventListener (Bluetooth die plug-in): told of the connection widget's info window.
public interface WidgetEventListener
{
    void onInfoWindowStateChange(bool enabled);
}
