// Stand-in for UnityEngine.Object (Unity 4 engine API): fake null, Destroy at frame end, Instantiate cloning the whole tree, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name + " (" + GetType().Name + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.destroys.Add((obj, Time.now + t)); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }

        // Active scene objects only: GameObjects, or components (enabled or not) of active GameObjects.
        static IEnumerable<Object> Found(Type type)
        {
            for (int i = 0; i < Engine.objects.Count; i++)
            {
                var g = Engine.objects[i];
                if (g.destroyed || !g.Live) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components) if (type.IsInstanceOfType(c)) yield return c;
            }
        }
        public static Object FindObjectOfType(Type type) => Found(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => Found(type).ToArray();

        public static Object Instantiate(Object original) => Clone(original, null, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map, null);
            foreach (var (a, b) in map) if (a is Component && a is not Transform) CopyFields(a, b, map);
            root.name = src.name + "(Clone)";
            if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot; }
            Engine.Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(src.name) { activeSelf = src.activeSelf, layer = src.layer };
            Transform t = go.transform, st = src.transform;
            if (parent != null) t.parent = parent;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[src] = go;
            map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)k).en = b.en;
                go.Attach(k);
                map[c] = k;
            }
            foreach (Transform ch in st.children) CloneTree(ch.gameObject, map, t);
            return go;
        }

        // Unity's serialization: public or [SerializeField] instance fields of serializable types, up to the engine's base classes.
        static readonly Dictionary<Type, FieldInfo[]> serialFields = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] SerialFields(Type t)
        {
            if (serialFields.TryGetValue(t, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var b = t; b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serial(f.FieldType)) l.Add(f);
            return serialFields[t] = l.ToArray();
        }
        /// <summary>
        /// Any value type counts here, and arrays or lists of arrays and lists are copied, where
        /// Unity serializes neither a struct without [Serializable] nor nested arrays and lists.
        /// </summary>
        static bool Serial(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && Serial(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serial(t.GetGenericArguments()[0])
            || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerialFields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null in the copy, while Unity's serializer gives a fresh
                // instance for a null field of a [Serializable] class.
                case null: case string: case ValueType: return v;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case Array a:
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                    return r;
                case IList l:
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) n.Add(Copy(e, map));
                    return n;
            }
            var k = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, k, map);
            return k;
        }
    }
}
