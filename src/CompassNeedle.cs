/*
 * Swings a needle around its z axis in an endless loop driven by Update: wait, pick a new target
 * angle, rotate to it, then wait again. Each new target lies on the opposite side from the last
 * one. Most steps are small random ones and every fifth is a large one. CurrentState holds the
 * enum values as ints, and its default 0 is Waiting, so the loop begins with a wait.
 */
using UnityEngine;

public class CompassNeedle : MonoBehaviour
{
    private enum States
    {
        Waiting,
        Moving,
        SmallStep,
        BigStep
    }

    private float animDuration = 1;
    private int CurrentState;
    private float step;
    private int animStep = 0;

    private float waitTime = 0.4f;
    
    private Vector3 startRot;
    private Vector3 endRot;
    private bool isPortSide;

    private float currentTime;
    private float startTime;
    // Use this for initialization
    void Start()
    {
        startRot = new Vector3(20, 0, LargeChangeRandomize());
        endRot = startRot;
        transform.eulerAngles = startRot;
    }

    // Update is called once per frame
    void Update()
    {
        if (CurrentState == (int)States.Moving)
        {
            // Moving uses scaled frame time, so it follows Time.timeScale. Lerp clamps the step,
            // and an animDuration of zero gives an infinite step that jumps straight to the
            // target.
            step += Time.deltaTime / animDuration;

            Vector3 rotation = Vector3.Lerp(startRot, endRot, step);
            transform.eulerAngles = rotation;

            if (step >= 1)
            {
                step = 0;
                startRot = endRot;

                CurrentState = (int)States.Waiting;

                startTime = Time.realtimeSinceStartup;
            }
        }

        else if (CurrentState == (int)States.Waiting)
        {
            // Waiting uses real time, so the 0.4 s pause ignores timeScale; startTime starts at 0,
            // so the first wait ends 0.4 s after startup.
            if (startTime + waitTime < Time.realtimeSinceStartup)
            {
                // Traced from 0, the first five steps are small. Then 5 triggers a big step, is
                // reset and incremented to 1, so afterwards four small steps come before each big
                // one.
                if (animStep == 5)
                {
                    CurrentState = (int)States.BigStep;
                    animStep = 0;
                }
                else
                {
                    CurrentState = (int)States.SmallStep;
                }
                isPortSide = !isPortSide;
                animStep++;
            }
        }
        else if (CurrentState == (int)States.SmallStep)
        {
            if (isPortSide)
            {
                endRot.z += LittleChangeRandomize();
            }
            else
            {
                endRot.z -= LittleChangeRandomize();
            }
            // Duration grows with the absolute target angle: |z/6 - z/50| is about 0.147·|z|, so a
            // target of 30 degrees takes 5 - 0.6 = 4.4 s.
            animDuration = Mathf.Abs(endRot.z / 6 - endRot.z / 50);
            CurrentState = (int)States.Moving;
        }
        else if (CurrentState == (int)States.BigStep)
        {
            if (isPortSide)
            {
                endRot.z += LargeChangeRandomize();
            }
            else
            {
                endRot.z -= LargeChangeRandomize();
            }
            animDuration = Mathf.Abs(endRot.z / 6 - endRot.z / 50);
            CurrentState = (int)States.Moving;
        }

        Debug.Log(endRot.z + " " + animDuration);
    }

    /// <summary>
    /// Integer Range excludes the maximum, so this returns 1 to 9 degrees; the large version
    /// returns 1 to 89.
    /// </summary>
    private int LittleChangeRandomize()
    {
        return UnityEngine.Random.Range(1, 10);
    }

    private int LargeChangeRandomize()
    {
        return UnityEngine.Random.Range(1, 90);
    }
}
