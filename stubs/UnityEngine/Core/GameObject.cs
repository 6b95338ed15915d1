// Stand-in for UnityEngine.GameObject: components, active state, tag, layer, lookup by name and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool active = true;
        Transform t;

        public GameObject() : this("New Game Object") { }

        /// <summary>A new active object at the origin, a root of the current scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            Attach(t);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (t.parent is null || t.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Activating an object sends Awake to the components under it that never had it.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) EngineLoop.AwakeTree(this);
        }

        internal void SetActiveFlag(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Adds a component; Awake runs at once if the object is active (not while a scene builder runs).
        /// A RectTransform replaces the object's Transform, as in Unity.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(t)) return t;
                Transform n = (Transform)Activator.CreateInstance(componentType);
                n.go = this;
                t.MoveTo(n);
                components[0] = n;
                t = n;
                return n;
            }
            Component c = (Component)Activator.CreateInstance(componentType);
            Attach(c);
            if (activeInHierarchy) EngineLoop.SendAwake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found) return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found) list.Add(found);
            }
            return list.ToArray();
        }

        /// <summary>The first T on this object or below it, depth first, on active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in t.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Every T on this object and below it (this object's first), on active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found) list.Add(found);
            }
            foreach (Transform child in t.children) child.gameObject.Collect(list);
        }

        /// <summary>The first T on this object or above it, on active objects only.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform p = t; !(p is null); p = p.parent)
            {
                if (!p.gameObject.activeInHierarchy) continue;
                T found = p.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>An active object by name, or by a path "a/b/c" that starts at a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject g in EngineLoop.objects)
                {
                    if (g.name == name && g.activeInHierarchy) return g;
                }
                return null;
            }
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in EngineLoop.objects)
            {
                if (!(g.t.parent is null)) continue;
                GameObject found = FindPath(g, parts, 0);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindPath(GameObject g, string[] parts, int i)
        {
            if (g.name != parts[i] || !g.active) return null;
            if (i == parts.Length - 1) return g;
            foreach (Transform child in g.t.children)
            {
                GameObject found = FindPath(child.gameObject, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.tag == tag && g.activeInHierarchy) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.tag == tag && g.activeInHierarchy) list.Add(g);
            }
            return list.ToArray();
        }
    }
}
