// Stand-in for the engine's built-in components: physics bodies, colliders, animation, audio,
// renderers, text and cameras, reduced to the members the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum AudioRolloffMode { Logarithmic, Linear }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        bool kinematic;
        // A kinematic body has no velocity of its own.
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) velocity = Vector3.zero; } }
        public bool useGravity = true;
        public float mass = 1, drag;
        public RigidbodyConstraints constraints;

        public void AddRelativeForce(Vector3 force)
        {
            if (!isKinematic) velocity += transform.rotation * force * (Time.deltaTime / mass);
        }
        public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        public float maxDistance, spring = 2, damper = 0.2f;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Half => Vector3.zero;
        internal virtual Vector3 Center => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Half => size / 2;
        internal override Vector3 Center => transform.position + center;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;
        internal override Vector3 Half => new Vector3(0.5f, 1, 0.5f);

        /// <summary>
        /// Unity's controller stops and slides against every collider; this stub only lands on box
        /// tops when the motion is level or downward, uses a fixed half size and counts the feet as
        /// one unit below the position, so sideways motion passes through walls.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            isGrounded = false;
            if (motion.y <= 0)
                foreach (var box in Physics.Solids(this))
                {
                    float top = box.Center.y + box.Half.y;
                    var c = box.Center; var h = box.Half;
                    bool over = Math.Abs(to.x - c.x) < h.x + 0.5f && Math.Abs(to.z - c.z) < h.z + 0.5f;
                    if (over && from.y - 1 >= top - 0.05f && to.y - 1 < top + 0.01f)
                    {
                        to.y = top + 1;
                        isGrounded = true;
                    }
                }
            transform.position = to;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
        public float speed = 1, length = 1;
        internal float time;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] AnimationState playing;
        [NonSerialized] readonly Queue<string> queued = new Queue<string>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool IsPlaying(string name) => playing != null && playing.name == name;
        public void CrossFade(string name) => CrossFade(name, 0.3f);
        /// <summary>
        /// fadeLength is ignored and the clip switches at once, where Unity blends over fadeLength
        /// seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength)
        {
            queued.Clear();
            if (IsPlaying(name)) return;
            playing = this[name];
            playing.time = 0;
        }
        public void CrossFadeQueued(string name)
        {
            if (playing == null) CrossFade(name);
            else queued.Enqueue(name);
        }

        internal void Advance(float dt)
        {
            if (playing == null) return;
            playing.time += dt * playing.speed;
            if (playing.wrapMode != WrapMode.Once || playing.time < playing.length) return;
            playing = null;
            if (queued.Count > 0) { playing = this[queued.Dequeue()]; playing.time = 0; }
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float maxDistance = 500;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        [NonSerialized] internal float left;

        public bool isPlaying => left > 0;
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) left = Math.Max(left, clip.length);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Shader shader;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] Material _material;
        // Each renderer gets its own copy of the shared material on first use.
        public Material material
        {
            get => _material ??= new Material { color = sharedMaterial?.color ?? new Color(1, 1, 1, 1), shader = sharedMaterial?.shader };
            set => _material = value;
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);

        // A pixel is a unit along the camera's own x and y axes.
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position + transform.right * p.x + transform.up * p.y, transform.forward);
    }
}
