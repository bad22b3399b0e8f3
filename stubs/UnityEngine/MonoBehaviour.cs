// Stand-in for UnityEngine.MonoBehaviour, Coroutine, YieldInstruction, WaitForSeconds, AsyncOperation (Unity 4 engine API):
// coroutines and Invoke run by the Engine's frame loop in simulated time.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal MethodInfo[] hooks => Engine.HooksOf(GetType());
        internal bool awakened, started, enabledCalled, dying;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.done = true;
            routines.Clear();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
        public void CancelInvoke() => CancelInvoke(null);
        public void CancelInvoke(string methodName)
        {
            foreach (var v in Engine.invokes) if (v.owner == (object)this && (methodName == null || v.method == methodName)) v.dead = true;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;     // what it last yielded
        internal double until;    // for WaitForSeconds
        internal int frame;       // frame of the last step: it resumes in a later frame
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
