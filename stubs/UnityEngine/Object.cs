// Stand-in for the Unity engine: UnityEngine.Object (null semantics of destroyed objects, Instantiate
// with hierarchy cloning and reference remapping, Destroy at the end of the frame, DontDestroyOnLoad,
// FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsDead(a), bn = IsDead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsDead(o); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3)); }
        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, true, position); }

        /// <summary>Destroys obj at the end of the frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj)) return;
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!ReferenceEquals(go, null) && go.isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            Host.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsDead(go)) return;
            Transform t = go.transform;
            while (!ReferenceEquals(t.parentInternal, null)) t = t.parentInternal;
            t.gameObject.keep = true;
        }

        /// <summary>First component (or GameObject) of type T on an active scene object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) return g;
                foreach (Component c in go.components)
                    if (c is T tc && !c.destroyed) return tc;
            }
            return null;
        }

        // ---- cloning ----

        static Object Clone(Object original, bool setPosition, Vector3 position)
        {
            if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(srcGo, null))
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component[]>();
            GameObject root = CloneTree(srcGo, null, map, pairs);
            foreach (Component[] p in pairs)
            {
                if (p[0] is Behaviour sb) ((Behaviour)p[1]).enabledField = sb.enabledField;
                CopyFields(p[0], p[1], map);
            }
            root.name = srcGo.name + "(Clone)";
            if (setPosition) root.transform.localPosition = position;
            if (!root.isAsset) Host.roots.Add(root);
            foreach (Component[] p in pairs)
                if (p[1] is MonoBehaviour b) Host.Register(b, false);
            Host.Refresh(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
        {
            var d = new GameObject(s.name, false);
            d.tag = s.tag;
            d.layer = s.layer;
            d.activeField = s.activeField;
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.localPosition = s.transform.localPosition;
            d.transform.localScale = s.transform.localScale;
            if (!ReferenceEquals(parent, null)) { d.transform.parentInternal = parent; parent.children.Add(d.transform); }
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = d;
                d.components.Add(n);
                map[c] = n;
                pairs.Add(new[] { c, n });
            }
            foreach (Transform child in s.transform.children) CloneTree(child.gameObject, d.transform, map, pairs);
            return d;
        }

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        // Copies the serialized fields (public or [SerializeField], not static/const/readonly/[NonSerialized]).
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    // A field typed object is copied too, although Unity's serializer skips
                    // System.Object fields.
                    if (f.FieldType != typeof(object) && !IsSerializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            // Every value type counts as serializable here; Unity serializes only primitives,
            // enums, its own structs and structs marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and Lists may nest here, as in List<int[]>; Unity does not serialize a
            // collection whose element is itself an array or List.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (v is Object o) return map.TryGetValue(o, out m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || t == typeof(string)) return v;
            // A plain class instance reached twice maps to one copy, so shared references survive
            // cloning; Unity's serializer stores such objects inline by value, so its clone gets
            // separate copies.
            if (map.TryGetValue(v, out m)) return m;
            if (t.IsArray)
            {
                var a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            if (IsSerializable(t))
            {
                object n;
                try { n = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }
}
