using UnityEngine;

public class Credits : MonoBehaviour {
    public UIPanel parentPanel;
    private bool isPressed;
    private float startSizePanel; // clip panel size at start
    private float startPositionPanel; // panel position at start of each loop

    public float speed = 10f; // how fast it goes
    public float startY = -300; // start position
    public float endY = 500; // end position

    void Awake()
    {
        parentPanel = transform.parent.GetComponent<UIPanel>();
        // save size at start
        startSizePanel = parentPanel.clipRange.y;
        startPositionPanel = parentPanel.transform.localPosition.y;
    }

    void OnEnable()
    {
        //reset panel size and position
        parentPanel.transform.localPosition = new Vector3(parentPanel.transform.localPosition.x, startPositionPanel, parentPanel.transform.localPosition.z);
        parentPanel.clipRange = new Vector4(parentPanel.clipRange.x, startSizePanel, parentPanel.clipRange.z, parentPanel.clipRange.w);
    }

    void Update()
    {
        if (!isPressed)
        {
            // Move the panel and adjust the clip range at the same time
            parentPanel.transform.localPosition += new Vector3(0, (speed * Time.deltaTime), 0);
            parentPanel.clipRange += new Vector4(0, -(speed * Time.deltaTime), 0, 0);
        }

        // if its too high, start again
        if (parentPanel.transform.localPosition.y > endY)
        {
            parentPanel.transform.localPosition = new Vector3(parentPanel.transform.localPosition.x, startPositionPanel, parentPanel.transform.localPosition.z);
            parentPanel.clipRange = new Vector4(parentPanel.clipRange.x, startSizePanel, parentPanel.clipRange.z, parentPanel.clipRange.w);
        }

        if (parentPanel.transform.localPosition.y < startY)
        {
            parentPanel.transform.localPosition = new Vector3(parentPanel.transform.localPosition.x, startPositionPanel, parentPanel.transform.localPosition.z);
            parentPanel.clipRange = new Vector4(parentPanel.clipRange.x, startSizePanel, parentPanel.clipRange.z, parentPanel.clipRange.w);
        }
    }

    void OnPress(bool isDown) //if the player drag on the credits - the panel will be stopped
    {
        if (isDown)
        {
            isPressed = true;
        }
        else
        {
            isPressed = false;
        }
    }
}
