/*
 * Bobs this object's local position between the heights yUp and yDown with iTween, each leg taking
 * one second. PulseUp names PulseDown as its completion callback and passes along the keepPulsing
 * flag. PulseDown names PulseUp only while that flag is true, so the two form a loop.
 * CardsPulse(false) sends a 0.1-second move down with no callback.
 */
using UnityEngine;
using System.Collections;

public class CardPlacesPulse : MonoBehaviour
{
    /// <summary>
    /// Cached lazily by the instance getter, which searches the scene with FindObjectOfType on
    /// first use and returns null if no such object exists.
    /// </summary>
    private static CardPlacesPulse Instance;

    public static CardPlacesPulse instance
    {
        get
        {
            if (Instance == null)
                Instance = FindObjectOfType(typeof(CardPlacesPulse)) as CardPlacesPulse;
            return Instance;
        }
    }

    public float yUp = 0.2f;
    public float yDown = 0.1102f;

    public void CardsPulse(bool pulsing)
    {
        if (pulsing)
        {
           PulseUp(true);
        }
        else
        {
           PulseDown(false, 0.1f);
        }
    }
 
    void PulseUp(bool keepPulsing)
    {
        Hashtable heightUp = new Hashtable();
        // Positions are local and x and z are set to 0, so the object moves straight along its
        // parent's y axis.
        heightUp.Add("position", new Vector3(0, yUp, 0));
        heightUp.Add("oncompletetarget", gameObject);
        heightUp.Add("oncomplete", "PulseDown");
        heightUp.Add("islocal", true);
        heightUp.Add("oncompleteparams", keepPulsing);
        heightUp.Add("time", 1f);
        heightUp.Add("easetype", iTween.EaseType.easeInOutSine);
        iTween.MoveTo(gameObject, heightUp);
    }
     
    void PulseDown(bool keepPulsing)
    {
        Hashtable heightDown = new Hashtable();
        heightDown.Add("position", new Vector3(0, yDown, 0));
        heightDown.Add("islocal", true);
        if (keepPulsing)
        {
            heightDown.Add("oncompletetarget", gameObject);
            heightDown.Add("oncomplete", "PulseUp");
            heightDown.Add("oncompleteparams", keepPulsing);
        }
        heightDown.Add("time", 1f);
        heightDown.Add("easetype", iTween.EaseType.easeInOutSine);


        iTween.MoveTo(gameObject, heightDown);
    }

    void PulseDown(bool keepPulsing, float time)
    {
        Hashtable heightDown = new Hashtable();
        heightDown.Add("position", new Vector3(0, yDown, 0));
        heightDown.Add("islocal", true);
        if (keepPulsing)
        {
            heightDown.Add("oncompletetarget", gameObject);
            heightDown.Add("oncomplete", "PulseUp");
            heightDown.Add("oncompleteparams", keepPulsing);
        }
        heightDown.Add("time", time);
        heightDown.Add("easetype", iTween.EaseType.easeInOutSine);


        iTween.MoveTo(gameObject, heightDown);
    }
}
