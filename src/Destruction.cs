/*
 * Coroutine action that plays a destruction animation on a MonoBehaviour's object and then either
 * destroys it or only hides it. Two tweens are started together: the first is given 70% of length,
 * and the second 30% with 70% as its last argument. After waiting the full length, mockDestruction
 * chooses between turning off renderers and colliders and destroying the object, its children and
 * any Card shadows. The parent sequence is notified at the end whether or not the target existed.
 */
using System;
using System.Collections;
using UnityEngine;

public class Destruction : PiratesNamespace.CoroutineAction
{
    MonoBehaviour target;
    bool mockDestruction;
    iTween.EaseType firstEase;
    iTween.EaseType secondEase;
    float length;

    public Destruction(MonoBehaviour target, bool mockDestruction = false,
            iTween.EaseType firstEase = iTween.EaseType.spring, iTween.EaseType secondEase = iTween.EaseType.easeInQuad, float length = 1f)
    {
        this.target = target;
        this.mockDestruction = mockDestruction;
        this.firstEase = firstEase;
        this.secondEase = secondEase;
        this.length = length;
    }
    public override IEnumerator getCoroutine()
    {
        if (target != null && target.gameObject != null)
        {
            GameManager.instance.debug("In the beginning of DESTROY: [" + target.transform.rotation + "]");
            Tweener.TweenObjectNoScaleTo(target.gameObject, target.transform.position + new Vector3(0,0.5f,0), new Vector3(0, 0, 1), firstEase,
                firstEase, length*0.7f, 0f);
            Tweener.TweenObject(target.gameObject, target.transform.position, new Vector3(0, 2, 0), 0.01f, secondEase,
                secondEase, secondEase, length*0.3f, length*0.7f);
            // Waiting the full length lets both tweens finish before the object is hidden or
            // removed; with the default length of 1 the split is 0.7 and 0.3 seconds.
            yield return new WaitForSeconds(length);
            if (mockDestruction)
            {
                // The target is checked again because it may have been destroyed elsewhere during
                // the wait.
                if (target != null)
                {
                    if (target.renderer != null)
                    {
                        target.renderer.enabled = false;
                    }

                    if (target.GetComponent<Card>() != null && target.GetComponent<Card>().Shadow != null)
                    {
                        target.GetComponent<Card>().Shadow.renderer.enabled = false;
                    }
                    foreach (Transform t in target.transform)
                    {
                        if (t.renderer != null)
                        {
                            t.renderer.enabled = false;
                        }
                        if (t.collider != null)
                        {
                            t.collider.enabled = false;
                        }
                    }

                }
            }
            else
            {
                if (target != null)
                {
                    if (target.GetComponent<Card>() != null)
                    {
                        UnityEngine.Object.Destroy(target.GetComponent<Card>().Shadow);
                    }
                    UnityEngine.Object.Destroy(target.gameObject);
                    // Object.Destroy defers removal until the end of the frame, so the children
                    // can still be enumerated after the parent's Destroy call.
                    foreach (Transform t in target.transform)
                    {
                        UnityEngine.Object.Destroy(t.gameObject);
                        if (t.GetComponent<Card>() != null)
                        {
                            UnityEngine.Object.Destroy(t.GetComponent<Card>().Shadow);
                        }
                    }
                    
                }
            }
        }
        parentSequence.notifyEnded(this);
    }
}
