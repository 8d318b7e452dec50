// Stand-in for UnityEngine.AI (NavMeshAgent, NavMesh) and UnityEngine.Video (VideoPlayer, VideoClip) (engine, not
// rebuilt): the agent keeps its destination and settings and does not walk (Warp/Move move the transform); every
// point counts as on the navmesh; the video player keeps its clip and play state and decodes nothing.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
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

    public class NavMeshAgent : Behaviour
    {
        private Vector3 _destination;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        [field: System.NonSerialized] public bool hasPath { get; private set; }
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => hasPath ? _destination : transform.position; set => SetDestination(value); }
        /// <summary>
        /// A straight-line distance to the destination, not the length of a path as in Unity.
        /// </summary>
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, _destination) : 0f;

        public bool SetDestination(Vector3 target) { _destination = target; hasPath = true; return true; }
        public void ResetPath() => hasPath = false;
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
        public void Move(Vector3 offset) => transform.position += offset;
    }
}

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private VideoClip() { }
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public VideoClip clip { get; set; }
        public string url { get; set; } = "";
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public double time { get; set; }
        [field: System.NonSerialized] public bool isPlaying { get; private set; }
        [field: System.NonSerialized] public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Stop() { isPlaying = false; isPaused = false; time = 0; }
    }
}
