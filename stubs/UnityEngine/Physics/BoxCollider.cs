// Stand-in for the Unity engine: BoxCollider (an oriented box through its transform).
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override Shape GetShape()
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            return new Shape
            {
                Center = t.TransformPoint(center),
                X = r * new Vector3(1f, 0f, 0f),
                Y = r * new Vector3(0f, 1f, 0f),
                Z = r * new Vector3(0f, 0f, 1f),
                Half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f
            };
        }
    }
}
