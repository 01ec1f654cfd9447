// Stand-in for the Unity engine: Animator (animates nothing; records triggers and holds parameters).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float speed { get; set; } = 1f;

        // Stand-in's own: every SetTrigger name, in call order.
        public IList<string> Triggers { get { return triggers.AsReadOnly(); } }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }
}
