// Stand-in for System.Threading.Thread, found before it by the auction AI's namespace, for the AI's worker (AI.MyTurn, AI.waitForAI): Start does the
// work at once and the worker counts as alive until the frame ends, as on a device, where the worker outlives
// the frame that starts it and ends before the AI's next poll. Here frames of simulated time run as fast as the
// machine allows, and a real thread's answer would land at a random simulated moment.
namespace PiratesNamespace.AI
{
    public class Thread
    {
        readonly System.Threading.ThreadStart work;
        int frame = -1;

        public Thread(System.Threading.ThreadStart work)
        {
            this.work = work;
        }

        public bool IsAlive
        {
            get { return UnityEngine.Time.frameCount == frame; }
        }

        public void Start()
        {
            frame = UnityEngine.Time.frameCount;
            work();
        }
    }
}
