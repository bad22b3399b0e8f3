// Stand-in for the DICE+ SDK's IDicePlusConnectorListener (Bluetooth die plug-in): told of connections and losses.
public interface IDicePlusConnectorListener
{
    void onConnectionLost(DicePlus dicePlus);
    void onConnectionEstablished(DicePlus dicePlus);
}
