// Stand-in for the Unity engine (its 4.x API), not the engine itself: the components the scripts
// drive. Nothing is drawn, animated or heard; each keeps its state so that it can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each frame an enabled agent moves its transform straight toward its destination at speed
    /// (no mesh, no pathfinding) until within stoppingDistance. Stop() holds it until a destination
    /// is set again.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get { return target; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public void Stop()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        void Update()
        {
            Vector3 toTarget = target - transform.position;
            velocity = Vector3.zero;
            if (!hasPath || toTarget.magnitude <= stoppingDistance)
                return;
            float move = System.Math.Min(speed * Time.deltaTime, toTarget.magnitude - stoppingDistance);
            transform.position += toTarget.normalized * move;
            velocity = toTarget.normalized * (move / Time.deltaTime);
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        UnscaledTime
    }

    /// <summary>
    /// Keeps its parameters (a trigger is a bool that stays set) and the last state played.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public AnimatorUpdateMode updateMode;
        public bool applyRootMotion;
        public string state { get; private set; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        internal override Component CopyTo(GameObject owner)
        {
            Animator copy = (Animator)base.CopyTo(owner);
            copy.parameters = new Dictionary<string, bool>(parameters);
            return copy;
        }
    }

    public class Animation : Component
    {
        public string clip { get; private set; }

        public bool Play(string animation)
        {
            clip = animation;
            return true;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        public Material[] materials
        {
            get { return new[] { material }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
