/*
 * Animates the Center turning half a turn on its x axis to bring an object to the front, as one
 * timed action of an ActionSequence. During the turn the object sits in Center.Buffer under the
 * center; afterwards the previous Current moves under Center.Swap, Buffer becomes Current and is
 * cleared. If the object is already Current, time reads 0 and the coroutine only yields once.
 * Either way it ends by notifying parentSequence, which adding the action to a sequence sets.
 */
using UnityEngine;
using System.Collections;
using PiratesNamespace;

public class CenterSwap : CoroutineAction {
	private MonoBehaviour goingUp;
    private float _time = 0.3f;
    public override float time {
        set{ _time = value;
        }

        get{
            if (GameManager.getInstance().Center.Current == goingUp.gameObject) {
                return 0f;
            }
            else
                return _time;
        }
    }

    public CenterSwap(MonoBehaviour goingUp) {
        this.goingUp = goingUp;
    }

    public override IEnumerator getCoroutine() {
        Center center = GameManager.getInstance().Center;
		if (center.Current == goingUp.gameObject)
		{
			time = 0;
			yield return 0;
		}
		else
		{
			center.Buffer = goingUp.gameObject;
			if (goingUp != null)
			{
				goingUp.transform.parent = center.transform;
				goingUp.transform.localPosition = Vector3.zero;
			}
			Vector3 startRot = center.transform.rotation.eulerAngles;
			Vector3 endRot = new Vector3(center.isFlipped ? 0f : 180f, 0, 0);
			// Real time is used, so the turn lasts the same whatever the time scale.
			float t0 = Time.realtimeSinceStartup;
			float s = 0;
			while (s < time)
			{
				float t = Mathf.Clamp01(s / time);
				float rotx = Mathf.Lerp(startRot.x, endRot.x, t);
				float roty = Mathf.Lerp(startRot.y, endRot.y, t);
				float rotz = Mathf.Lerp(startRot.z, endRot.z, t);
				center.transform.rotation = Quaternion.Euler(rotx, roty, rotz);
				yield return 0;
				s = Time.realtimeSinceStartup - t0;
			}
			center.transform.rotation = Quaternion.Euler(endRot);
			center.isFlipped = !center.isFlipped;
			if (center.Current != null)
			{
				center.Current.transform.parent = center.Swap.transform;
				center.Current.transform.position = center.Swap.transform.position;
			}
			center.Current = center.Buffer;
			if (center.Current != null)
			{
				center.Current.transform.localPosition = Vector3.zero;
			}
			center.Buffer = null;
		}
        parentSequence.notifyEnded(this);
	}

    public override string ToString()
    {
		return string.Format ("[CenterSwap:" + goingUp + "]");
	}
}
