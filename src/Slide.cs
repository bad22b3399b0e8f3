/*
 * Horizontal pager that moves this object to scroll help screens, which Start lays side by side
 * 1024·scale apart. currentScreen runs from 0 down to -(screenCount-1): a negative value shifts
 * the slide left so later screens come into view. currentDot mirrors it as 0 up to screenCount-1.
 * The arrows step one screen at a time, and finger drags move the slide with the finger. On
 * release, calculatePosition sets a target that Update eases toward over animDuration. Gesture
 * handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slide : MonoBehaviour
{

    /// <summary>
    /// Dots needs one entry per help screen, since dot indices run up to screenCount - 1.
    /// </summary>
    public List<GameObject> HelpScreens = new List<GameObject>();
    public List<GameObject> Dots = new List<GameObject>();
    private int screenCount = 0;
    private int currentScreen = 0;

    private int currentDot = 0;
    private int selectedDot = 0;

    public float FingerDragDistance = 0.4f;
    public GameObject MyCamera;
    public float smoothTime = 0.3f;

    private float animDuration = 0.4f;
    /// <summary>
    /// World-space x scale, so one screen width is 1024 · scale world units.
    /// </summary>
    private float scale;

    float currentInterpolation;

    Vector3 slideStartPos;
    /// <summary>
    /// Serves two roles: the finger's world position while dragging, and the slide's own position
    /// as the start of an eased return.
    /// </summary>
    Vector3 dragStartPos;
    Vector3 dragEndPos;
    Vector3 objStartPos;

    
    bool isReturn = false;

    

//Touch...
    bool isLeft = false;
    bool isRight = false;
    bool isDotChanged = false;
    private bool isDragInProgress = false;

    // Use this for initialization
    void Start()
    {
        slideStartPos = gameObject.transform.position;
        scale = gameObject.transform.lossyScale.x;

        foreach (GameObject screen in HelpScreens)
        {
            // Screen 0 keeps its place and screen i moves right by i·1024·scale; at scale 0.01,
            // screen 2 shifts 20.48 units.
            if (screenCount != 0)
            {
                screen.transform.position += new Vector3(screenCount * 1024 * scale, 0, 0);
            }
            screenCount++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isReturn)
        {
            if (currentInterpolation < 1)
            {
                currentInterpolation += Time.deltaTime / animDuration;
                // Ease-out Lerp(t, 1, t) = 2t − t². Once t passes 1 the clamped result is 1, so
                // the last step lands exactly on dragEndPos and the next frame clears isReturn.
                float timeStep = Mathf.Lerp(currentInterpolation, 1, currentInterpolation);

                transform.position = Vector3.Lerp(dragStartPos, dragEndPos, timeStep);
            }
            else
            {
                currentInterpolation = 0;
                isReturn = false;
            }
        }

    }

    private void calculatePosition()
    {
        isReturn = true;
        dragStartPos = gameObject.transform.position;
        // Target x is currentScreen screen widths from the start; currentScreen -2 at scale 0.01
        // puts the slide 20.48 units left of slideStartPos.
        dragEndPos = new Vector3(currentScreen * 1024 * scale + slideStartPos.x, slideStartPos.y, slideStartPos.z);
    }

    //****Arrow logic
    void arrowLeftPressed()
    {
        
        // Left arrow goes back one screen (toward 0) and is ignored on the first screen or during
        // a drag.
        if ((currentScreen != 0) && (!isDragInProgress))
        {
       
            currentScreen++;
            PrevDot();
            calculatePosition();
           
        }
    }

    void arrowRightPressed()
    {

        // Right arrow goes forward (more negative) and is ignored on the last screen or during a
        // drag.
        if ((currentScreen != -screenCount + 1) && (!isDragInProgress))
        {

            currentScreen--;
            NextDot();
            calculatePosition();
        }

    }

    private void NextDot()
    {
        if (currentDot != screenCount - 1)
        {
            currentDot++;
            changeDot();
        }
    }

    private void PrevDot()
    {
        if (currentDot != 0)
        {
            currentDot--;
            changeDot();
        }
    }

    private void changeDot()
    {
        // Moves the red sprite from the previously selected dot to currentDot; nothing changes
        // when they match.
        if (currentDot != selectedDot)
        {
            UISprite spr = Dots[selectedDot].GetComponent<UISprite>();
            spr.sprite = spr.atlas.GetSprite("Dot_white");
            spr = Dots[currentDot].GetComponent<UISprite>();
            spr.sprite = spr.atlas.GetSprite("Dot_red");

            selectedDot = currentDot;
        }
    }

    //Touch
    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // A new touch stops any running eased return and records the finger's world position as
        // the drag origin.
        currentInterpolation = 0;
        isReturn = false;
        dragStartPos = MyCamera.GetComponent<Camera>().ScreenToWorldPoint((Vector3)fingerPos);

    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // isRight means the finger moved right past the threshold, so the slide goes to the
        // previous screen, while isLeft advances. With neither set, calculatePosition snaps back
        // to the current screen.
        if (isRight) {
            currentScreen++;
        }
        else if (isLeft) {
            currentScreen--;
        }
        isRight = false;
        isLeft = false;
        isDotChanged = false;
        isReturn = true;
        isDragInProgress = false;
        calculatePosition();
    }

    void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        isDragInProgress = true;
        objStartPos = gameObject.transform.position;
    }
    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        Vector3 position = gameObject.transform.position;
        position.x = MyCamera.GetComponent<Camera>().ScreenToWorldPoint((Vector3)fingerPos).x;
        
        // Get going to position
        Vector3 realPos = position;
        // Slide x = start x + (finger x − origin x), so the slide follows the finger one to one.
        position.x = objStartPos.x - dragStartPos.x + position.x;

        gameObject.transform.position = position;
        
        // Crossing FingerDragDistance leftward, unless already on the last screen, marks a forward
        // move; isDotChanged lets the dot advance only once per crossing.
        if (realPos.x - dragStartPos.x < -FingerDragDistance && currentScreen != -screenCount+1) { 
            isLeft = true;
            if (!isDotChanged) {
                currentDot++;
                isDotChanged = true;
            }
        }

        else if (realPos.x - dragStartPos.x > FingerDragDistance && currentScreen != 0)
        {
            isRight = true;
            if (!isDotChanged)
            {
                currentDot--;
                isDotChanged = true;
            }
        }

        else
        {
            // Back inside the threshold, the earlier dot change is undone and the flags are
            // cleared, so dragging back cancels the move.
            if (isLeft)
            {
                currentDot--;
                isLeft = false;
            }
            else if (isRight)
            {
                currentDot++;
                isRight = false;
            }
            isDotChanged = false;
        }

        changeDot();
    
    }


    void FingerGestures_OnDragEnd(Vector2 fingerPos)
    {

    }






    void FingerGestures_OnTap(Vector2 fingerPos)
    {
    }

    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
    }

    void OnEnable()
    {
        // Handlers go onto static events, so OnDisable must remove exactly these or a disabled
        // slide would still receive gestures.
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;

        FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
        
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;

        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;

        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }
}
