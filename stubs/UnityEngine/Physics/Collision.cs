// Stand-in for the Unity engine: Collision, as handed to OnCollisionEnter/Stay/Exit.
using System;

namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public ContactPoint[] contacts { get; internal set; }
    }
}
