// Stand-in for the Unity engine: Collider, the base of BoxCollider and SphereCollider.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // Not destroyed, enabled and on an object active in the hierarchy.
        internal bool IsLive
        {
            get { return this != null && enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        internal abstract Shape GetShape();
    }

    // A collider in world space: a sphere (Radius) or an oriented box (axes X, Y, Z and half sizes Half).
    internal struct Shape
    {
        public bool IsSphere;
        public Vector3 Center, X, Y, Z, Half;
        public float Radius;
    }
}
