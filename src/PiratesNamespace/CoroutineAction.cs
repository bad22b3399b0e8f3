/*
 * Base for sequence steps whose work runs as a coroutine on the parent ActionSequence. Subclasses
 * end by calling notifyEnded, and parentSequence must be set before Play.
 */
using System.Collections;
using UnityEngine;

namespace PiratesNamespace
{
    public abstract class CoroutineAction : GameAction
    {
        public ActionSequence parentSequence { get; set; }

        public virtual float time { get; set; }

        public CoroutineAction()
        {
            time = 0.3f;
        }

        public abstract IEnumerator getCoroutine();

        public void Play()
        {
            if (parentSequence.gameObject != null)
            {
                parentSequence.StartCoroutine(getCoroutine());
            }
        }
    }
}
