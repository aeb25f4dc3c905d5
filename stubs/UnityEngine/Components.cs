// Stand-in for the Unity engine's built-in components, as plain data: Animator, colliders,
// Rigidbody, ParticleSystem, AudioSource, Camera, SkinnedMeshRenderer, NavMeshAgent. No physics,
// no rendering, no sound, no path finding. Not the engine; see README.

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string lastTrigger = string.Empty;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        // With no animation clips, the current state is named after the last trigger.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(lastTrigger);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        public AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public Vector3 velocity;

        // Mass 1: an impulse adds to the velocity at once, a force over one frame.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity = velocity + (mode == ForceMode.Impulse ? force : force * EngineHost.FrameTime);
            }
        }
    }

    public class Playable : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Playable
    {
    }

    public class AudioSource : Playable
    {
    }

    public class Camera : Behaviour
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    // Stands where it is: remainingDistance is the straight distance to the destination.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float stoppingDistance;
        public bool isStopped;
        public bool pathPending;

        public float remainingDistance
        {
            get { return Vector3.Distance(transform.position, destination); }
        }

        public void Stop()
        {
            isStopped = true;
        }

        public void Resume()
        {
            isStopped = false;
        }
    }
}
