// Stand-in for the DICE+ SDK's EmptyDicePlusListener (Bluetooth die plug-in): a MonoBehaviour with empty die callbacks to override.
using UnityEngine;

public class EmptyDicePlusListener : MonoBehaviour
{
    public virtual void onRoll(DicePlus dicePlus, long time, int duration, int face, int invalidityFlags, string errorMsg) { }
    public virtual void onLedState(DicePlus dicePlus, long time, DicePlusConnector.LedFace ledMask, long animationId, int type, string errorMsg) { }
    public virtual void onAccelerometerReadout(DicePlus dicePlus, long time, Vector3 v, int type, string errorMsg) { }
    public virtual void onTouchReadout(DicePlus dicePlus, long time, int current, int change, string errorMsg) { }
    public virtual void onFaceReadout(DicePlus dicePlus, long time, int face, string errorMsg) { }
}
