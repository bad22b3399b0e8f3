/*
 * Each frame, logs the canPreview flag of this object's CardInteractions and its parent's
 * FleetStackInteractions, skipping whichever is absent.
 */
using UnityEngine;

public class CardDebug : MonoBehaviour {
    FleetStackInteractions FSI;
    CardInteractions CI;

    void Start () {
    }

    void Update () {
        // Looked up anew every frame, so a change of parent shows in the next log.
        FSI = transform.parent.GetComponent<FleetStackInteractions>();
        CI = GetComponent<CardInteractions>();

        if(CI) {
            Debug.Log("CI " + CI.canPreview);
        }

        if(FSI) {
            Debug.Log("FSI " + FSI.canPreview);
        }
    }
}
