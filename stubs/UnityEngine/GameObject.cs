// Stand-in for UnityEngine.GameObject (Unity 4 engine API): components, activation with lifecycle, SendMessage, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { for (var g = this; ; g = g.transform.parent.gameObject) if (!g.activeSelf) return false; else if (g.transform.parent == null) return true; }
        }
        // Active in the scene: active in hierarchy and not (under) a prefab.
        internal bool Live => activeInHierarchy && !InPrefab;
        /// <summary>
        /// A prefab here is a flagged GameObject kept in Engine.objects; Live, Find and
        /// SceneObjects leave it and its children out, as Unity keeps prefab assets out of the
        /// scene.
        /// </summary>
        internal bool InPrefab => transform.parent == null ? prefab : prefab || transform.parent.gameObject.InPrefab;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour m) Engine.Refresh(m);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        // Self and descendants, depth first; inactive ones only when asked.
        internal List<GameObject> Tree(bool inactive)
        {
            var l = new List<GameObject>();
            if (inactive || activeInHierarchy) Collect(l, inactive);
            return l;
        }
        void Collect(List<GameObject> l, bool inactive)
        {
            if (!inactive && !activeSelf) return;
            l.Add(this);
            foreach (Transform t in transform.children) t.gameObject.Collect(l, inactive);
        }

        public T GetComponentInChildren<T>() where T : Component => Tree(false).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
            => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        // Calls the method by name (private too) on every MonoBehaviour of an active object; no receiver is no error.
        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        /// <summary>
        /// The options argument is ignored, and the enum lacks RequireReceiver; unlike Unity, whose
        /// default logs an error when nothing receives the message, no overload here ever reports a
        /// missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true);
        void Send(string name, object arg, bool hasArg)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m) Engine.Send(m, name, arg, hasArg);
        }

        // Active scene objects only.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && !g.destroyed && g.Live);
    }
}
