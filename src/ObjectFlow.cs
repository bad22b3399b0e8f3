/*
 * Coroutine action that tweens one object onto another's position and rotation. It snaps the
 * object there after 80% of the tween time and destroys the target object, which serves only as a
 * marker for the end pose.
 */
using System;
using System.Collections;
using UnityEngine;

    public class ObjectFlow : PiratesNamespace.CoroutineAction
    {
        const float close_margin = 0.1f;

        GameObject mover;
        GameObject target;
        /// <summary>
        /// This field hides the inherited time property, so the base default of 0.3 is not what the
        /// wait uses.
        /// </summary>
        float time;
        float delay;
        iTween.EaseType easeType;

        public ObjectFlow(GameObject mover, GameObject target,
            iTween.EaseType nEaseType = iTween.EaseType.easeInOutExpo, float ntime = 0.5f, float ndelay = 0)
        {
            this.mover = mover;
            this.target = target;
            this.easeType = nEaseType;
            this.time = ntime;
            this.delay = ndelay;
        }

        
        
        public override IEnumerator getCoroutine()
        {
            Tweener.TweenObjectNoScale(mover, target.transform.position, target.transform.rotation.eulerAngles, easeType, easeType, time, delay);
            yield return new WaitForSeconds(time*0.8f);
            mover.transform.position = target.transform.position;
            mover.transform.rotation = target.transform.rotation;
            UnityEngine.Object.Destroy(target);

            
            parentSequence.notifyEnded(this);
        }

        
    }
