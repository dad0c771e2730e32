// Stands in for the Unity engine, which can't run here: navigation where all the ground is
// walkable, so an agent walks straight to its destination.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; set; }
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        // Run by the frame loop after the coroutines: a step toward the destination, facing the way it goes.
        internal void Move(float deltaTime)
        {
            if (!hasPath) return;
            Vector3 way = destination - transform.position;
            float step = speed * deltaTime;
            if (way.x != 0 || way.z != 0) transform.rotation = Quaternion.Euler(0, MathF.Atan2(way.x, way.z) * Mathf.Rad2Deg, 0);
            if (way.magnitude <= step) { transform.position = destination; hasPath = false; }
            else transform.position += way.normalized * step;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
