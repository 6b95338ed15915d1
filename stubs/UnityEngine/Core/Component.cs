// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour, Debug and the HideInInspector attribute.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public override string name
        {
            get { return go is null ? base.name : go.name; }
            set { if (go is null) base.name = value; else go.name = value; }
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Logs a message (shown only when the environment variable GAME_LOG is 1).</summary>
        public static void print(object message) { Debug.Log(message); }
    }

    public static class Debug
    {
        static readonly bool show = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

        /// <summary>Writes to standard error when GAME_LOG=1, else nowhere.</summary>
        public static void Log(object message)
        {
            if (show) Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Like Log, this writes only when GAME_LOG is 1 and otherwise drops the message, whereas
        /// Unity always logs errors.
        /// </summary>
        public static void LogError(object message)
        {
            if (show) Console.Error.WriteLine("Error: " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : System.Attribute
    {
    }
}
