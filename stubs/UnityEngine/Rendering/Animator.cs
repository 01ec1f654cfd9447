// Stand-in for the Unity engine: Animator (animates nothing).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) { }
        public void SetFloat(string name, float value) { }
    }
}
