// Stand-in for the Unity engine: NavMeshAgent (walks straight to its destination, no navigation mesh).
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasPath;

        public float speed { get; set; } = 3.5f;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get { return target; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        // Each frame: a straight step of speed * deltaTime toward the destination, facing it (yaw only).
        private void Update()
        {
            Vector3 offset = target - transform.position;
            float distance = offset.magnitude;
            float step = Math.Min(speed * Time.deltaTime, distance);
            if (!hasPath || step <= 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = offset * (1f / distance);
            transform.position = transform.position + direction * step;
            velocity = direction * (step / Time.deltaTime);
            if (Math.Abs(direction.x) + Math.Abs(direction.z) > 1e-6f)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z));
            }
        }

        private void OnDisable()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }
    }
}
