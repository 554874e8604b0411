// Stand-in for the Unity engine (UnityEngine): the built-in components that the scripts use. They
// keep their state for a host to read; nothing is drawn, played, animated or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps its integers and triggers; GetBool tells whether a trigger is set.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        HashSet<string> triggers = new HashSet<string>();

        internal override void OnCloned()
        {
            integers = new Dictionary<string, int>(integers);
            triggers = new HashSet<string>(triggers);
        }

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public bool GetBool(string name) => triggers.Contains(name);
    }

    /// <summary>Keeps whether it is playing or paused, and its volume; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        bool paused;

        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = paused || isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>A contact that a host hands to OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
    }

    public class Light : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }
}
