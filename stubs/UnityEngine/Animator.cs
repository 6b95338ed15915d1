// Stand-in for UnityEngine.Animator: keeps its integer parameters and speed; plays no clips.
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

            public object Clone()
            {
                Values v = (Values)MemberwiseClone();
                v.Ints = new Dictionary<string, int>(Ints);
                return v;
            }
        }

        Values values = new Values();

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) { values.Ints[name] = value; }
        public int GetInteger(string name) { int v; return values.Ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
        public void SetLayerWeight(int layerIndex, float weight) { }
    }
}
