// Stand-in for the Unity engine: Rigidbody, which here only lets its colliders' triggers meet.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }
}
