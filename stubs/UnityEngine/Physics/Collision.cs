// Stand-in for the Unity engine: Collision, as handed to OnCollisionEnter/Stay/Exit.
using System;

namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }
}
