// Stand-in for UnityEngine.Object: names, destroyed-is-null, Instantiate (a deep copy), Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys the object at the end of this frame.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys the object at the end of the frame in which t more seconds (scaled time) have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>Keeps a root object (with its children) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go)) go.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>
        /// A copy of the object. For a GameObject (or a component: its GameObject) the whole hierarchy is
        /// copied as a new active root at the given place; other objects are copied field by field.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject go = original as GameObject ?? comp?.gameObject;
            if (go == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Cloner.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Cloner.CopyTree(go, null, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform)) Cloner.CopyFields(c, (Component)pair.Value, map);
            }
            clone.name = go.name + "(Clone)";
            clone.transform.SetPositionAndRotation(position, rotation);
            clone.SetActiveFlag(true);
            EngineLoop.AwakeTree(clone);
            return comp != null ? (Object)map[comp] : clone;
        }
    }

    // The copying behind Instantiate.
    static class Cloner
    {
        static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour)
        };

        // Copies the objects and components (without field values) under a new parent; fills the map.
        internal static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            if (src.transform.GetType() != typeof(Transform)) dst.AddComponent(src.transform.GetType());
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.SetActiveFlag(src.activeSelf);
            Transform st = src.transform, dt = dst.transform;
            if (parent != null) dt.SetParent(parent, false);
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                dst.Attach(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, dt, map);
            return dst;
        }

        // Copies every instance field declared below the engine's base classes.
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        // Objects inside the copied hierarchy become their copies; arrays and lists are new ones.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map != null && map.TryGetValue(o, out object c) ? c : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) copy.Add(Remap(e, map));
                return copy;
            }
            if (v is ICloneable cl && !(v is Delegate)) return cl.Clone();
            return v;
        }
    }
}
