// Stand-in for the Unity engine: Physics (raycasts, overlap tests, and the per-frame trigger/collision messages).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static List<Pair> touching = new List<Pair>();
        private static readonly bool[,] ignoredLayers = new bool[32, 32];

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.sqrMagnitude < 1e-12f)
            {
                return false;
            }
            float best = maxDistance;
            foreach (Collider c in LiveColliders())
            {
                float distance;
                Vector3 normal;
                if ((1 << c.gameObject.layer & layerMask) != 0 && RaycastShape(c.GetShape(), ray, best, out distance, out normal)
                    && (hitInfo.collider == null || distance < best))
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = c, distance = distance, normal = normal, point = ray.GetPoint(distance) };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            Shape sphere = new Shape { IsSphere = true, Center = position, Radius = radius };
            List<Collider> result = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                if ((1 << c.gameObject.layer & layerMask) != 0 && Overlap(sphere, c.GetShape()))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        private static List<Collider> LiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (go != null && go.activeInHierarchy)
                {
                    foreach (Collider c in go.GetComponents<Collider>())
                    {
                        if (c.IsLive)
                        {
                            result.Add(c);
                        }
                    }
                }
            }
            return result;
        }

        // Each frame: find the touching pairs that meet, then send Enter/Stay for them and Exit for pairs that stopped
        // touching. As in Unity, no Exit is sent when a collider was destroyed, disabled or deactivated.
        internal static void Step()
        {
            List<Collider> all = LiveColliders();
            Shape[] shapes = new Shape[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                shapes[i] = all[i].GetShape();
            }
            List<Pair> now = new List<Pair>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Unity skips pairs of colliders that share one Rigidbody. This stub instead
                    // skips every ancestor and descendant pair, whatever their Rigidbodies are, so
                    // sibling colliders under one Rigidbody are still paired here.
                    if (!Related(all[i].transform, all[j].transform) && Overlap(shapes[i], shapes[j]) && Meet(all[i], all[j]))
                    {
                        now.Add(new Pair(all[i], all[j], ContactBetween(shapes[i], shapes[j])));
                    }
                }
            }
            HashSet<Pair> before = new HashSet<Pair>(touching);
            HashSet<Pair> after = new HashSet<Pair>(now);
            List<Pair> previous = touching;
            touching = now;
            foreach (Pair p in now)
            {
                Dispatch(p, before.Contains(p) ? "Stay" : "Enter");
            }
            foreach (Pair p in previous)
            {
                if (!after.Contains(p) && p.A.IsLive && p.B.IsLive)
                {
                    Dispatch(p, "Exit");
                }
            }
        }

        // As in Unity: the layer collision matrix decides which layers meet, and a trigger meets only
        // where one of the two has a Rigidbody.
        private static bool Meet(Collider a, Collider b)
        {
            // Unlike Unity, two non-trigger colliders meet here even when neither has a Rigidbody.
            // Unity sends no collision messages between two colliders that both lack one.
            return !ignoredLayers[a.gameObject.layer, b.gameObject.layer]
                && (!a.isTrigger && !b.isTrigger || a.attachedRigidbody != null || b.attachedRigidbody != null);
        }

        private static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b.parent; t != null; t = t.parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Dispatch(Pair p, string phase)
        {
            if (p.A.isTrigger || p.B.isTrigger)
            {
                Send(p.A, "OnTrigger" + phase, p.B);
                Send(p.B, "OnTrigger" + phase, p.A);
            }
            else
            {
                // Unity's Collision also carries data such as relativeVelocity, and its contacts
                // have normals and can be several. This stub gives one contact, from
                // ContactBetween, with only its point set.
                ContactPoint[] contacts = { new ContactPoint { point = p.Point } };
                Send(p.A, "OnCollision" + phase, new Collision { collider = p.B, contacts = contacts });
                Send(p.B, "OnCollision" + phase, new Collision { collider = p.A, contacts = (ContactPoint[])contacts.Clone() });
            }
        }

        // Calls the named method, if it has one, on every MonoBehaviour of the collider's GameObject (disabled ones too).
        private static void Send(Collider target, string name, object argument)
        {
            if (target == null || target.gameObject == null)
            {
                return;
            }
            // Unity also sends these messages to the GameObject of the attached Rigidbody. This
            // stub reaches only the collider's own GameObject, so scripts on a parent that holds
            // the Rigidbody get nothing.
            foreach (MonoBehaviour mb in target.gameObject.GetComponents<MonoBehaviour>())
            {
                if (mb != null)
                {
                    EngineLoop.CallMessage(mb, name, argument);
                }
            }
        }

        private static bool RaycastShape(Shape s, Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            Vector3 o = ray.origin, d = ray.direction;
            distance = 0f;
            normal = Vector3.zero;
            if (s.IsSphere)
            {
                Vector3 m = o - s.Center;
                float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - s.Radius * s.Radius;
                float disc = b * b - c;
                if (c <= 0f || disc < 0f)
                {
                    return false; // starting inside (ignored, as in Unity) or missing
                }
                distance = -b - (float)Math.Sqrt(disc);
                normal = (ray.GetPoint(distance) - s.Center).normalized;
                return distance >= 0f && distance <= maxDistance;
            }
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector3[] axes = { s.X, s.Y, s.Z };
            float[] half = { s.Half.x, s.Half.y, s.Half.z };
            for (int i = 0; i < 3; i++)
            {
                float p = Vector3.Dot(axes[i], o - s.Center), q = Vector3.Dot(axes[i], d);
                if (Math.Abs(q) < 1e-9f)
                {
                    if (Math.Abs(p) > half[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half[i] - p) / q, t2 = (half[i] - p) / q;
                if (Math.Min(t1, t2) > tMin)
                {
                    tMin = Math.Min(t1, t2);
                    normal = axes[i] * (q > 0f ? -1f : 1f);
                }
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                {
                    return false;
                }
            }
            distance = tMin;
            return tMin >= 0f && tMin <= maxDistance; // tMin < 0: the ray starts inside, ignored as in Unity
        }

        private static Vector3 ClosestPoint(Shape s, Vector3 p)
        {
            Vector3 d = p - s.Center;
            if (s.IsSphere)
            {
                float length = d.magnitude;
                return length <= s.Radius ? p : s.Center + d * (s.Radius / length);
            }
            return s.Center + s.X * Clamp(Vector3.Dot(d, s.X), s.Half.x) + s.Y * Clamp(Vector3.Dot(d, s.Y), s.Half.y)
                + s.Z * Clamp(Vector3.Dot(d, s.Z), s.Half.z);
        }

        private static float Clamp(float v, float limit)
        {
            return Math.Max(-limit, Math.Min(limit, v));
        }

        private static bool Overlap(Shape a, Shape b)
        {
            if (a.IsSphere && b.IsSphere)
            {
                return (a.Center - b.Center).magnitude <= a.Radius + b.Radius;
            }
            if (a.IsSphere || b.IsSphere)
            {
                Shape sphere = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
                return (ClosestPoint(box, sphere.Center) - sphere.Center).magnitude <= sphere.Radius;
            }
            // Oriented boxes: separating axis test on the 3 + 3 face axes and the 9 edge cross products.
            Vector3[] axes = new Vector3[15];
            Vector3[] aa = { a.X, a.Y, a.Z }, ba = { b.X, b.Y, b.Z };
            for (int i = 0; i < 3; i++)
            {
                axes[i] = aa[i];
                axes[3 + i] = ba[i];
                for (int j = 0; j < 3; j++)
                {
                    axes[6 + 3 * i + j] = Vector3.Cross(aa[i], ba[j]);
                }
            }
            Vector3 between = b.Center - a.Center;
            foreach (Vector3 n in axes)
            {
                if (n.sqrMagnitude < 1e-10f)
                {
                    continue;
                }
                if (Math.Abs(Vector3.Dot(between, n)) > Extent(a, n) + Extent(b, n))
                {
                    return false;
                }
            }
            return true;
        }

        private static float Extent(Shape box, Vector3 n)
        {
            return Math.Abs(Vector3.Dot(box.X, n)) * box.Half.x + Math.Abs(Vector3.Dot(box.Y, n)) * box.Half.y
                + Math.Abs(Vector3.Dot(box.Z, n)) * box.Half.z;
        }

        // A point between two touching shapes: the middle of the nearest points of each on the other.
        private static Vector3 ContactBetween(Shape a, Shape b)
        {
            if (a.IsSphere && !b.IsSphere)
            {
                return ClosestPoint(b, a.Center);
            }
            if (b.IsSphere && !a.IsSphere)
            {
                return ClosestPoint(a, b.Center);
            }
            Vector3 onB = ClosestPoint(b, a.Center);
            return (onB + ClosestPoint(a, onB)) * 0.5f;
        }

        // An unordered pair of colliders, compared by reference.
        private struct Pair : IEquatable<Pair>
        {
            public readonly Collider A, B;
            public readonly Vector3 Point;

            public Pair(Collider a, Collider b, Vector3 point)
            {
                A = a;
                B = b;
                Point = point;
            }

            public bool Equals(Pair o)
            {
                return ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B) || ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A);
            }

            public override bool Equals(object obj)
            {
                return obj is Pair && Equals((Pair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }
    }
}
