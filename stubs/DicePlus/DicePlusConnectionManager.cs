// Stand-in for the DICE+ SDK's DicePlusConnectionManager (Bluetooth die plug-in): the virtual roller used without a die.
using UnityEngine;

public class DicePlusConnectionManager
{
    public static readonly DicePlusConnectionManager Instance = new DicePlusConnectionManager();

    EmptyDicePlusListener roller;

    public void registerRollerListener(EmptyDicePlusListener l)
    {
        roller = l;
    }

    // A random face 1-6, sent as a die-less roll.
    public void roll()
    {
        int face = Random.Range(1, 7);
        if (roller != null) roller.onRoll(null, DicePlusConnector.Now, 1000, face, 0, null);
    }
}
