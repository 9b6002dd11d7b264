// Engine stand-in: NavMeshAgent. The whole plane is the mesh: the desired velocity points straight
// at the destination, at the agent's speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float radius = 0.5f, speed = 3.5f, angularSpeed = 120f, height = 2f;
        public int avoidancePriority = 50;
        Vector3 m_Destination;
        bool m_HasPath;
        public bool isOnNavMesh { get { return true; } }
        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }
        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_HasPath) return Vector3.zero;
                var d = m_Destination - transform.position;
                d.y = 0;
                return d.sqrMagnitude < 1e-6f ? Vector3.zero : d.normalized * speed;
            }
        }
    }
}
