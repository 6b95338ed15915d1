// Stand-in for Unity's player loop and Time: frames, fixed steps, script messages, delayed Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)EngineLoop.time; } }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; internal set; }
    }

    // The script messages, in the order of their method names below.
    enum Msg
    {
        Awake, Start, FixedUpdate, Update, LateUpdate, OnDestroy,
        OnTriggerEnter2D, OnTriggerStay2D, OnTriggerExit2D, OnCollisionEnter2D, OnCollisionStay2D, OnCollisionExit2D
    }

    /// <summary>Stand-in only: the frame loop the host and tests drive.</summary>
    public static class EngineLoop
    {
        public const float FrameStep = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static double time;
        static double fixedLag;
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();
        static readonly HashSet<string> reported = new HashSet<string>();

        /// <summary>
        /// One frame: Start where due, the fixed steps (FixedUpdate, physics and its messages) that the
        /// scaled time calls for, Start for what appeared meanwhile, Update, LateUpdate, then the due
        /// Destroys, a pending scene load and the end of the frame's input.
        /// </summary>
        public static void Frame()
        {
            float scaled = FrameStep * Time.timeScale;
            Time.unscaledDeltaTime = FrameStep;
            Time.deltaTime = scaled;
            time += scaled;
            RunStarts();
            fixedLag += scaled;
            while (fixedLag >= Time.fixedDeltaTime - 1e-7)
            {
                fixedLag -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast(Msg.FixedUpdate);
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = scaled;
            RunStarts();
            Broadcast(Msg.Update);
            Broadcast(Msg.LateUpdate);
            RunDestroys();
            SceneManager.RunPendingLoad();
            Input.EndFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>For tests: removes every object at once (no OnDestroy), restarts time, input and the random seed.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
            time = 0;
            fixedLag = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            building = false;
            reported.Clear();
            SceneManager.ResetState();
            Physics2D.ResetState();
            Random.Reseed();
            Input.Clear();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        // Destroys what is due, including what OnDestroy scripts destroy meanwhile.
        static void RunDestroys()
        {
            while (true)
            {
                var due = new List<Object>();
                pendingDestroys.RemoveAll(p =>
                {
                    if (p.Value > time + 1e-7) return false;
                    due.Add(p.Key);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                g.destroyed = true;
                g.transform.parentT?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken) Send(mb, Msg.OnDestroy);
            c.destroyed = true;
        }

        internal static void SendAwake(Component c)
        {
            if (building || !(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, Msg.Awake);
        }

        // Awake for the components of an active object and its active children that never had it.
        internal static void AwakeTree(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) SendAwake(c);
            foreach (Transform child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        // After a scene builder: Awake for every active object's components, in creation order.
        internal static void AwakeAll()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray()) SendAwake(c);
            }
        }

        static void RunStarts()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled && !mb.destroyed && g.activeInHierarchy)
                    {
                        mb.started = true;
                        Send(mb, Msg.Start);
                    }
                }
            }
        }

        static void Broadcast(Msg m)
        {
            foreach (GameObject g in objects.ToArray())
            {
                // by index: components added meanwhile are not started yet, and removals wait for the frame's end
                for (int i = 0; i < g.components.Count && g.activeInHierarchy; i++)
                {
                    if (g.components[i] is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed) Send(mb, m);
                }
            }
        }

        // Physics messages go to every script of an active object, enabled or not, as in Unity.
        internal static void SendToObject(GameObject g, Msg m, object arg)
        {
            if (g is null || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && g.activeInHierarchy) Send(mb, m, arg);
            }
        }

        // Calls the script's method for the message, if it has one; an exception is reported once and the loop goes on.
        static void Send(MonoBehaviour mb, Msg m, object arg = null)
        {
            MethodInfo mi = MethodsOf(mb.GetType())[(int)m];
            if (mi == null) return;
            try
            {
                mi.Invoke(mb, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                string text = mb.GetType().Name + "." + m + ": " + inner.GetType().Name + ": " + inner.Message;
                if (reported.Add(text))
                {
                    string trace = inner.StackTrace ?? "";
                    int nl = trace.IndexOf('\n');
                    Console.Error.WriteLine(text + Environment.NewLine + (nl < 0 ? trace : trace.Substring(0, nl)).TrimEnd());
                }
            }
        }

        static MethodInfo[] MethodsOf(Type type)
        {
            MethodInfo[] found;
            if (methods.TryGetValue(type, out found)) return found;
            string[] names = Enum.GetNames(typeof(Msg));
            found = new MethodInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                Type[] args = i >= (int)Msg.OnCollisionEnter2D ? new[] { typeof(Collision2D) }
                    : i >= (int)Msg.OnTriggerEnter2D ? new[] { typeof(Collider2D) } : Type.EmptyTypes;
                for (Type t = type; found[i] == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found[i] = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                }
            }
            methods[type] = found;
            return found;
        }
    }
}
