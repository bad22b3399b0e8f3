using UnityEngine;

// The aura under the dragged card (DragNDrop moves it there): its renderers show while the aura is on.
public class CardParticles : MonoBehaviour {
    public static CardParticles instance;

    void Awake() {
        instance = this;
    }

    public void SetCardAura(bool on) {
        foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
            r.enabled = on;
        }
    }
}
