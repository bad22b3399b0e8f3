// Stand-in for the Unity 4 player loop, driven by the host (example, tests): scenes, frames of simulated time,
// lifecycle methods found by name, coroutines, Invoke, pending Destroy and level loads, key and OnGUI input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances real time by exactly 1/30 s and game time by that times timeScale,
        /// unlike Unity, whose step follows the measured frame time; Eps lets sums of thirds meet
        /// whole-second deadlines.
        /// </summary>
        const double Dt = 1.0 / 30, Eps = 1e-5;
        const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnGUI = 5, OnDisable = 6, OnDestroy = 7;
        static readonly string[] HookNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnGUI", "OnDisable", "OnDestroy" };

        internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; internal bool dead; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Texture> textures = new List<Texture>();
        static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<MonoBehaviour> deferred; // while a scene builds, Awake/OnEnable wait until the whole scene is there
        internal static readonly List<(string name, AsyncOperation op)> loads = new List<(string, AsyncOperation)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static HashSet<string> pressed = new HashSet<string>(), nextPressed = new HashSet<string>();
        static List<string> drawing = new List<string>();
        static bool dirty;

        public static bool QuitRequested { get; internal set; }
        public static List<string> GuiLabels { get; private set; } = new List<string>();
        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed && !g.InPrefab).ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void PressKey(KeyCode key) => nextKeys.Add(key);
        public static void PressGui(string text) => nextPressed.Add(text);

        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            Refresh(go);
        }

        public static void LoadScene(string name)
        {
            var build = scenes[name];
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.keep && !g.prefab) DestroyNow(g);
            Application.loadedLevelName = name;
            var d = deferred = new List<MonoBehaviour>();
            try { build(); } finally { deferred = null; }
            foreach (var m in d) if (!m.destroyed) Apply(m);
        }

        public static void RunSeconds(float seconds)
        {
            for (double end = Time.real + seconds - Eps; Time.real < end;) Frame();
        }

        // Like Unity, a script enabled in the last frame starts before any input of the next reaches it.
        public static void StartPending()
        {
            for (int i = 0; i < awake.Count; i++)
            {
                var m = awake[i];
                if (!m.started && Runs(m)) { m.started = true; Call(m, m.hooks[Start]); }
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.now += Dt * Time.timeScale;
            Time.real += Dt;
            (keys, nextKeys) = (nextKeys, keys);
            nextKeys.Clear();

            StartPending();
            Each(Update);

            for (int i = 0, n = routines.Count; i < n; i++)
            {
                var c = routines[i];
                if (c.owner.destroyed) c.done = true;
                if (!c.done && c.frame < Time.frameCount && Ready(c)) Step(c);
            }
            routines.RemoveAll(c => c.done);

            for (int i = 0, n = invokes.Count; i < n; i++)
            {
                var v = invokes[i];
                if (v.dead || v.owner.destroyed) { v.dead = true; continue; }
                if (v.due > Time.now + Eps) continue;
                if (v.rate > 0) v.due += v.rate; else v.dead = true;
                if (!Send(v.owner, v.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + v.owner.GetType().Name + "." + v.method + " couldn't be called.");
            }
            invokes.RemoveAll(v => v.dead);

            Each(LateUpdate);

            (pressed, nextPressed) = (nextPressed, pressed);
            nextPressed.Clear();
            drawing = new List<string>();
            // OnGUI runs once per frame here, while Unity calls it at least twice a frame, for
            // layout and then for each event.
            Each(OnGUI);
            GuiLabels = drawing;

            var due = destroys.FindAll(d => d.at <= Time.now + Eps);
            destroys.RemoveAll(d => d.at <= Time.now + Eps);
            foreach (var d in due) DestroyNow(d.obj);

            // Levels load in turn, each over a few frames: its progress grows to 0.9, then it loads at the end of the frame.
            if (loads.Count > 0 && loads[0].op.progress < 0.9f)
                loads[0].op.progress += 0.3f;
            else if (loads.Count > 0)
            {
                var (name, op) = loads[0];
                loads.RemoveAt(0);
                if (scenes.ContainsKey(name)) LoadScene(name);
                else Debug.LogError("Level '" + name + "' couldn't be loaded: no scene registered under that name.");
                op.isDone = true;
                op.progress = 1;
            }

            // Application.Quit: like the player shutting down, the frame ends and every scene object is destroyed (OnDestroy).
            if (QuitRequested)
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.prefab) DestroyNow(g);

            if (dirty)
            {
                dirty = false;
                objects.RemoveAll(g => g.destroyed);
                awake.RemoveAll(m => m.destroyed);
            }
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); textures.Clear(); awake.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
            deferred = null; loads.Clear(); dirty = false;
            keys.Clear(); nextKeys.Clear(); pressed.Clear(); nextPressed.Clear();
            GuiLabels = new List<string>();
            Time.now = Time.real = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            Application.loadedLevelName = "";
            Screen.width = 1024;
            Screen.height = 768;
            PlayerPrefs.Forget();
        }

        internal static void Label(string text) => drawing.Add(text);
        internal static bool Button(string text)
        {
            drawing.Add(text);
            // A press is matched by button text, not by position: only the first button drawn with
            // that text in the frame returns true, and a press no button claims is dropped when
            // the sets swap next frame.
            return pressed.Remove(text);
        }

        static bool Runs(MonoBehaviour m) => !m.dying && m.en && m.gameObject.Live;

        static void Each(int hook)
        {
            for (int i = 0, n = awake.Count; i < n; i++)
            {
                var m = awake[i];
                if (m.started && m.hooks[hook] != null && Runs(m)) Call(m, m.hooks[hook]);
            }
        }

        // Brings a behaviour's lifecycle in line with its state: Awake on first activation, OnEnable/OnDisable,
        // coroutines stopped when its object goes inactive.
        internal static void Refresh(GameObject go)
        {
            foreach (var g in go.Tree(true))
                foreach (var c in g.components.ToArray()) if (c is MonoBehaviour m) Refresh(m);
        }
        internal static void Refresh(MonoBehaviour m)
        {
            if (deferred != null && !m.dying) deferred.Add(m);
            else Apply(m);
        }
        static void Apply(MonoBehaviour m)
        {
            bool live = !m.dying && m.gameObject.Live;
            if (live && !m.awakened)
            {
                m.awakened = true;
                awake.Add(m);
                Call(m, m.hooks[Awake]);
            }
            bool on = live && m.en;
            if (on != m.enabledCalled)
            {
                m.enabledCalled = on;
                Call(m, m.hooks[on ? OnEnable : OnDisable]);
            }
            if (!live) m.StopAllCoroutines();
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed || o is Transform) return;
            dirty = true;
            if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    m.dying = true;
                    Apply(m);
                    if (m.awakened) Call(m, m.hooks[OnDestroy]);
                }
                c.gameObject.components.Remove(c);
            }
            else if (o is GameObject go)
            {
                var all = go.Tree(true);
                var ms = all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                foreach (var m in ms) { m.dying = true; Apply(m); }
                foreach (var m in ms) if (m.awakened) Call(m, m.hooks[OnDestroy]);
                go.transform.parent = null;
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var k in g.components) k.destroyed = true;
                }
            }
            o.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
        {
            var c = new Coroutine { owner = m, routine = routine };
            if (m.dying || !m.gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
                c.done = true;
                return c;
            }
            m.routines.Add(c);
            Step(c);
            if (!c.done) routines.Add(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (c.done) return;
            if (!more) { c.done = true; c.owner.routines.Remove(c); return; }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
        }
        // null, a number or anything else waits one frame.
        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.now >= c.until - Eps,
            Coroutine k => k.done,
            AsyncOperation a => a.isDone,
            _ => true
        };

        // Methods by name, private too, most derived class first; cached per type.
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<Type, MethodInfo[]> hooks = new Dictionary<Type, MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var r)) return r;
            var l = new List<MethodInfo>();
            for (var b = t; b != typeof(MonoBehaviour); b = b.BaseType)
                l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && !mi.IsGenericMethodDefinition));
            return methods[(t, name)] = l.ToArray();
        }
        internal static MethodInfo[] HooksOf(Type t)
        {
            if (!hooks.TryGetValue(t, out var h))
                hooks[t] = h = Array.ConvertAll(HookNames, n => Methods(t, n).FirstOrDefault(mi => mi.GetParameters().Length == 0));
            return h;
        }

        // SendMessage's choice: the one-parameter overload that takes the argument, else the parameterless one.
        internal static bool Send(MonoBehaviour m, string name, object arg, bool hasArg)
        {
            MethodInfo none = null;
            foreach (var mi in Methods(m.GetType(), name))
            {
                var ps = mi.GetParameters();
                if (ps.Length == 0) none ??= mi;
                else if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                {
                    Call(m, mi, arg);
                    return true;
                }
            }
            if (none == null) return false;
            Call(m, none);
            return true;
        }

        // Like Unity: an exception in a script is logged and the frame goes on; a returned IEnumerator runs as a coroutine.
        static void Call(MonoBehaviour m, MethodInfo mi, params object[] args)
        {
            if (mi == null) return;
            try { if (mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) m.StartCoroutine(e); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }
}
