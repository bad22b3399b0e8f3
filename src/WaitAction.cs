/*
 * Sequence step that only waits the given number of seconds in scaled time, then reports itself
 * ended.
 */
using System.Collections;
using UnityEngine;

public class WaitAction : PiratesNamespace.CoroutineAction
{
    private float seconds = 0;
    public WaitAction(float seconds)
    {
        this.seconds = seconds;
    }
    

    public override IEnumerator getCoroutine()
    {
        yield return new WaitForSeconds(seconds);
        parentSequence.notifyEnded(this);
    }
}
