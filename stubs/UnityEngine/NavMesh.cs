// Stand-in for the Unity engine (5.x API, namespace UnityEngine): NavMeshAgent, NavMesh and NavMeshHit.
// The nav mesh is the flat world's ground (y = 0); an agent walks straight toward its destination.
using System;

namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// Ignores areaMask and drops the point onto y = 0, where Unity searches the baked mesh.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            var distance = Math.Abs(sourcePosition.y);
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), normal = Vector3.up, distance = distance, mask = 1, hit = distance <= maxDistance };
            return hit.hit;
        }
    }

    public class NavMeshAgent : Behaviour, ITicking
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int avoidancePriority { get; set; } = 50;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }

        public Vector3 destination
        {
            get { return m_Destination; }
            set { SetDestination(value); }
        }

        public float remainingDistance
        {
            get
            {
                if (!m_HasPath) return 0f;
                var d = m_Destination - transform.position;
                d.y = 0f;
                return d.magnitude;
            }
        }

        /// <summary>
        /// Always returns true with a path at once; Unity plans a route over the mesh and can fail.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = new Vector3(target.x, 0f, target.z);
            m_HasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; velocity = Vector3.zero; }

        public void Resume() { isStopped = false; }

        /// <summary>
        /// Straight-line moves at full speed, with no acceleration or avoidance, unlike Unity.
        /// </summary>
        void ITicking.Tick(float dt)
        {
            if (!m_HasPath || isStopped || dt <= 0f) { velocity = Vector3.zero; return; }
            var pos = transform.position;
            var d = m_Destination - pos;
            d.y = 0f;
            var dist = d.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
            var step = Math.Min(speed * dt, dist - stoppingDistance);
            var dir = d / dist;
            velocity = dir * speed;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
        }
    }
}
