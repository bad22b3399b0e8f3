/*
 * Animates a die with iTween value tweens that drive a 0-to-1 state into callbacks. Tween starts
 * the die at the given face's orientation, spins it a full turn on each axis and moves it from its
 * current position to endPos. TweenTo turns it from its current rotation to a face's orientation
 * without moving it. Both share the lazily filled face table, the start and end angle fields and
 * the reused Hashtable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DiceFallAnim : MonoBehaviour
{
    public const float time = 0.5f;

    public float startX;
    public float startY;
    public float startZ;

    public float endX;
    public float endY;
    public float endZ;

    private Vector3 startPos;
    public GameObject endPos;


    public iTween.EaseType easeType = iTween.EaseType.easeOutBounce;

    System.Collections.Hashtable ht = new System.Collections.Hashtable();

    /// <summary>
    /// Filled only once, by whichever of Tween or TweenTo runs first; the two methods list
    /// different angles for faces 1, 3 and 4. A face outside 1 to 6 throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, Quaternion> diceSides = new Dictionary<int, Quaternion>();

    public void Tween(int face)
    {
        if (diceSides.Count == 0)
        {
            diceSides.Add(1, Quaternion.Euler(0, 0, 180));
            diceSides.Add(2, Quaternion.Euler(0, 90, 90));
            diceSides.Add(3, Quaternion.Euler(-90, 0, 0));
            diceSides.Add(4, Quaternion.Euler(90, 0, 0));
            diceSides.Add(5, Quaternion.Euler(0, 90, -90));
            diceSides.Add(6, Quaternion.Euler(0, 0, 0));
        }


        // eulerAngles returns values in 0 to 360, so for example Euler(-90, 0, 0) is read back as
        // x = 270.
        startX = diceSides[face].eulerAngles.x;
        startY = diceSides[face].eulerAngles.y;
        startZ = diceSides[face].eulerAngles.z;

        startPos = transform.position;


        ht.Clear();
        ht.Add("onupdate", "TweenOnUpdateCallBack");
        ht.Add("onupdatetarget", gameObject);
        ht.Add("from", 0.0f);
        ht.Add("to", 1.0f);
        ht.Add("time", time);
        ht.Add("easetype", easeType);
        iTween.ValueTo(gameObject, ht);
    }


    public void TweenTo(int face)
    {
        if (diceSides.Count == 0)
        {
            diceSides.Add(1, Quaternion.Euler(0, 180, 180));
            diceSides.Add(2, Quaternion.Euler(0, 90, 90));
            diceSides.Add(3, Quaternion.Euler(90, 0, 0));
            diceSides.Add(4, Quaternion.Euler(-90, 0, 0));
            diceSides.Add(5, Quaternion.Euler(0, 90, -90));
            diceSides.Add(6, Quaternion.Euler(0, 0, 0));
        }


        startX = transform.rotation.eulerAngles.x;
        startY = transform.rotation.eulerAngles.y;
        startZ = transform.rotation.eulerAngles.z;

        endX = diceSides[face].eulerAngles.x;
        endY = diceSides[face].eulerAngles.y;
        endZ = diceSides[face].eulerAngles.z;
        

        ht.Clear();
        ht.Add("onupdate", "TweenToCallBack");
        ht.Add("onupdatetarget", gameObject);
        ht.Add("from", 0.0f);
        ht.Add("to", 1.0f);
        ht.Add("time", time);
        ht.Add("easetype", easeType);
        iTween.ValueTo(gameObject, ht);
    }

    void TweenOnUpdateCallBack(float state)
    {
       // Adding state*360 to each angle ends at the start angles plus a full turn, so the die
       // finishes in the face's orientation.
       transform.rotation = Quaternion.Euler(startX + (state*360), startY + (state*360), startZ + (state * 360));
       transform.position = (1 - state) * startPos + state * endPos.transform.position;
    }

    void TweenToCallBack(float state)
   {
      transform.rotation = Quaternion.Euler((1 - state) * startX + state * endX,(1 - state) * startY + state * endY,(1 - state) * startZ + state * endZ);
   }
}
