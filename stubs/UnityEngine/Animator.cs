// Stand-in for UnityEngine.Animator: keeps its parameters, the state played per layer, layer weights and speed; plays no clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // All values in one holder, so that Instantiate gives the copy its own values (ICloneable).
        class Values : ICloneable
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
            public Dictionary<int, string> States = new Dictionary<int, string>();
            public Dictionary<int, float> Weights = new Dictionary<int, float>();
            public string LastPlayed;

            public object Clone()
            {
                Values v = (Values)MemberwiseClone();
                v.Ints = new Dictionary<string, int>(Ints);
                v.Bools = new Dictionary<string, bool>(Bools);
                v.States = new Dictionary<int, string>(States);
                v.Weights = new Dictionary<int, float>(Weights);
                return v;
            }
        }

        Values values = new Values();

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) { values.Ints[name] = value; }
        public int GetInteger(string name) { int v; return values.Ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { values.Bools[name] = value; }
        public bool GetBool(string name) { bool v; return values.Bools.TryGetValue(name, out v) && v; }

        /// <summary>Records the state as playing on the layer (layer -1 counts as the base layer 0).</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            values.States[Math.Max(layer, 0)] = stateName;
            values.LastPlayed = stateName;
        }

        // The base layer weighs 1 and the others 0 until set.
        public void SetLayerWeight(int layerIndex, float weight) { values.Weights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { float w; return values.Weights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }

        /// <summary>Stand-in only: the state of the last Play call (null before any).</summary>
        public string LastPlayed { get { return values.LastPlayed; } }

        /// <summary>Stand-in only: the state last played on a layer (null if none).</summary>
        public string PlayedState(int layer) { string s; return values.States.TryGetValue(layer, out s) ? s : null; }
    }
}
