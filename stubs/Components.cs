// Stand-in for the Unity engine (not Unity's code): physics bodies without a simulation, cameras,
// sound sources that keep their state, animators that keep their last trigger while shown, and
// blank named placeholders for materials and sprites.
namespace UnityEngine
{
    /// <summary>
    /// Keeps its values; there is no rigid-body simulation. Position and rotation are the
    /// transform's.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float sleepThreshold { get; set; }

        public float maxAngularVelocity { get; set; }

        public float maxDepenetrationVelocity { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 position)
        {
            this.position = position;
        }

        public void MoveRotation(Quaternion rotation)
        {
            this.rotation = rotation;
        }
    }

    public class Collider : Component
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    /// <summary>
    /// A blank placeholder: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>
    /// Nothing is heard: the source keeps its volume and plays until stopped or, unless it loops,
    /// until its clip's length has passed in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool isPlayingValue;
        private float playTime;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get { return isPlayingValue && (loop || clip == null || Time.time - playTime < clip.length); }
        }

        public void Play()
        {
            isPlayingValue = true;
            playTime = Time.time;
        }

        public void Stop()
        {
            isPlayingValue = false;
        }
    }

    /// <summary>
    /// Plays nothing: the last trigger is kept, for the screen print, until the object is hidden.
    /// </summary>
    public class Animator : Behaviour
    {
        public string LastTrigger { get; internal set; }

        public void SetTrigger(string name)
        {
            LastTrigger = name;
        }
    }

    /// <summary>
    /// A blank placeholder known by its name.
    /// </summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A blank placeholder known by its name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }
}
