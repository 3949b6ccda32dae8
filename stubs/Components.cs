// Stand-in for the Unity engine: the components that the game's scripts use. Nothing is drawn, heard
// or simulated; each keeps what it was told, and AudioSource counts what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    // Moves on a flat floor: a move never leaves the ground.
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0f;
            transform.position += speed * Time.deltaTime;
            velocity = speed;
            isGrounded = true;
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        // What was started: how often, by clip name, and the last clip.
        public readonly Dictionary<string, int> played = new Dictionary<string, int>();
        public AudioClip lastPlayed;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            string name = clip?.name ?? "no clip";
            played[name] = played.GetValueOrDefault(name) + 1;
            lastPlayed = clip;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;

        public void Play(string stateName) => state = stateName;
    }
}
