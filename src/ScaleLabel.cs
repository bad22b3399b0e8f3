/*
 * Shrinks a label wider than its parent button's BoxCollider, scaling x and y by the overflow
 * ratio rounded to two decimals; it never enlarges. Example: a collider width of 2 and a label 2.5
 * wide give a ratio of 0.8, so a local scale of 0.5 becomes 0.4.
 */
using UnityEngine;

public class ScaleLabel : MonoBehaviour {
    float buttonSizeX;
    float mySize;

    void Start() {
        RescaleLabel();
    }

    void Update() {
    }

    public void RescaleLabel() {
        buttonSizeX = transform.parent.GetComponent<BoxCollider>().size.x;
        mySize = GetComponent<UILabel>().relativeSize.x * gameObject.transform.lossyScale.x;

        if (mySize > buttonSizeX) {
            float ratio = buttonSizeX / mySize;

            Debug.Log("RESIZE: " + transform.parent.name + " " + ratio);

            Vector3 tmpSize = gameObject.transform.localScale;

            float fx = Mathf.Round(tmpSize.x * ratio * 100) / 100;
            float fy = Mathf.Round(tmpSize.y * ratio * 100) / 100;

            gameObject.transform.localScale = new Vector3(fx, fy, tmpSize.z);
        }
    }
}
