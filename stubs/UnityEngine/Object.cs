// Stand-in for the Unity engine's Object: names, Instantiate (whole hierarchies, references
// remapped to the clone), deferred Destroy, and the "destroyed equals null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";
        static int nextId;
        [NonSerialized] readonly int id = ++nextId;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
        public override int GetHashCode() { return id; }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
        /// <summary>
        /// Does nothing here; Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        /// <summary>
        /// Only components of active objects are gathered, so asking for GameObject finds nothing
        /// here, whereas Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.Scene)
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        // Instantiate: copy the hierarchy, copy every field (references into the original
        // hierarchy point at the clone's counterparts), then wake the clone if it is live.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var root = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component, such as a Material or Mesh,
            // comes back as the same instance here, while Unity returns a new copy of it.
            if (root == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyObjects(root, null, map);
            copy.name = root.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            Engine.Activate(copy);
            return map[original] as Object;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, true);
            go.tag = source.tag; go.layer = source.layer; go.activeSelfValue = source.activeSelf;
            map[source] = go; map[source.transform] = go.transform;
            Engine.AddToScene(go);
            var t = go.transform;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            t.localPositionValue = source.transform.localPositionValue;
            t.localRotationValue = source.transform.localRotationValue;
            t.localScaleValue = source.transform.localScaleValue;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Construct(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children.ToList())
                CopyObjects(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Every instance field, private ones included, is copied unless marked NonSerialized;
            // Unity copies only serialized fields, so a private field without SerializeField keeps
            // its initial value in a Unity clone but takes the source's value here.
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object) return v;
            var type = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (var e in list) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.Namespace == null)
            {
                var n = RuntimeHelpers.GetUninitializedObject(type);
                map[v] = n;
                CopyFields(v, n, type, map);
                return n;
            }
            return v;
        }
    }
}
