// Stand-in for the DICE+ SDK's WidgetEventListener (Bluetooth die plug-in): told of the connection widget's state.
public interface WidgetEventListener
{
    void onInfoWindowStateChange(bool enabled);
    void onWidgetDraggingStart();
    void onWidgetDraggingEnd();
    void onWidgetStateChange(bool hidden);
}
