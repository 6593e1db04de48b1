// Stand-in for Unity's navigation (UnityEngine.AI). There is no baked mesh: every point is on it.
// A NavMeshAgent walks its transform straight to its destination at its speed each frame (stepped
// by StandIn.Engine after Update), stopping at its stopping distance and turning toward where it
// walks at its angular speed. As in Unity, calls that need a placed agent fail (with an error) while
// it is disabled or inactive, and turning it off drops its path.
using StandIn;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public bool hit { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, hit = true };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour, IFrameStep
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
        public bool autoBraking = true, updateRotation = true;
        public int areaMask = NavMesh.AllAreas;
        // The path and its walk: runtime state, which a copy (Instantiate) starts without.
        class Walk { public Vector3 target, velocity; public bool pathSet, stopped; public int lastStep = -1, pathFrame; }
        readonly Walk walk = new Walk();

        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public bool hasPath { get { return isOnNavMesh && !PathDropped() && walk.pathSet; } }
        public bool pathPending { get { return false; } }
        public Vector3 destination { get { return hasPath ? walk.target : transform.position; } set { SetDestination(value); } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, walk.target) : 0f; } }
        public Vector3 velocity { get { return isOnNavMesh ? walk.velocity : Vector3.zero; } }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
        public bool isStopped
        {
            get { return walk.stopped; }
            set { if (Placed("isStopped")) walk.stopped = value; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Placed("SetDestination")) return false;
            walk.target = target;
            walk.pathSet = true;
            walk.pathFrame = Time.frameCount;
            return true;
        }
        public void Stop() { if (Placed("Stop")) walk.stopped = true; }
        public void Resume() { if (Placed("Resume")) walk.stopped = false; }
        public void ResetPath() { if (Placed("ResetPath")) { walk.pathSet = false; walk.velocity = Vector3.zero; } }
        public bool Warp(Vector3 newPosition)
        {
            if (!isOnNavMesh) return false;
            transform.position = newPosition;
            return true;
        }

        bool Placed(string call)
        {
            if (isOnNavMesh) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        // A frame without a step means the agent was off, which dropped the path set before that.
        bool PathDropped() { return walk.lastStep >= 0 && walk.lastStep < Time.frameCount - 1 && walk.pathFrame <= walk.lastStep; }

        void IFrameStep.EngineUpdate()
        {
            if (PathDropped()) walk.pathSet = false;
            walk.lastStep = Time.frameCount;
            walk.velocity = Vector3.zero;
            if (!walk.pathSet || walk.stopped || Time.deltaTime <= 0f) return;
            Vector3 to = walk.target - transform.position;
            float distance = to.magnitude, left = distance - stoppingDistance;
            if (left <= 1e-5f) return;
            Vector3 direction = to / distance;
            float step = Mathf.Min(speed * Time.deltaTime, left);
            transform.position += direction * step;
            walk.velocity = direction * (step / Time.deltaTime);
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
        }
    }
}
