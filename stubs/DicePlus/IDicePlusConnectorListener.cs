// Stand-in for the DICE+ SDK's IDicePlusConnectorListener (Bluetooth die plug-in): told of scans, new dice, connections and losses.
// The members have empty defaults, so a listener writes only those it needs.
public interface IDicePlusConnectorListener
{
    void onNewDie(DicePlus dicePlus) { }
    void onScanFinished(bool fail) { }
    void onScanStarted() { }
    void onConnectionLost(DicePlus dicePlus) { }
    void onConnectionEstablished(DicePlus dicePlus) { }
    void onConnectionFailed(DicePlus dicePlus, int errorCode, string excpMsg) { }
    void onBluetoothStateChanged(bool btReady) { }
}
