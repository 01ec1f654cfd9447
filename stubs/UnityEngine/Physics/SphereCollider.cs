// Stand-in for the Unity engine: SphereCollider (radius scaled by the largest axis of lossyScale).
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Shape { IsSphere = true, Center = transform.TransformPoint(center), Radius = Math.Abs(radius) * scale };
        }
    }
}
