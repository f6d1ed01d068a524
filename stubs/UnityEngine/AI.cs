// Stand-in for Unity's NavMeshAgent: no navmesh; the agent walks straight over the ground (its own height) toward its
// destination at its speed, each Update, facing the way it walks.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        bool hasPath;
        Vector3 target;

        public Vector3 destination { get => target; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        void Update()
        {
            if (isStopped || !hasPath) return;
            Vector3 from = transform.position, to = new Vector3(target.x, from.y, target.z);
            if (to == from) return;
            transform.rotation = Quaternion.LookRotation(to - from);
            transform.position = Vector3.MoveTowards(from, to, speed * Time.deltaTime);
        }
    }
}
