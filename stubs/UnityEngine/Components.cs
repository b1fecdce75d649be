// Stand-in for the Unity engine, not part of the game: rendering, camera, particles, animation and sound, with nothing drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Vector3 size;

        /// <summary>
        /// Only a size scaled by localScale, with no centre or rotation, unlike Unity's world-space
        /// bounds.
        /// </summary>
        public Bounds bounds => new Bounds { size = Vector3.Scale(size, transform.localScale) };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => m_Floats[name] = value;

        public float GetFloat(string name) => m_Floats.GetValueOrDefault(name);
    }

    // A plain perspective projection: 60 degree field of view, 16:9; z is the distance along the camera's forward.
    public class Camera : Behaviour
    {
        const float k_HalfHeight = 0.57735f;
        const float k_Aspect = 16f / 9;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = transform.rotation.Rotate(position - transform.position, true);
            return new Vector3(0.5f + p.x / (2 * p.z * k_HalfHeight * k_Aspect), 0.5f + p.y / (2 * p.z * k_HalfHeight), p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var p = new Vector3((position.x - 0.5f) * 2 * position.z * k_HalfHeight * k_Aspect, (position.y - 0.5f) * 2 * position.z * k_HalfHeight, position.z);
            return transform.position + transform.rotation.Rotate(p, false);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize;
        public int particleCount;

        public void Emit(int count) => particleCount += count;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => m_Bools[name] = value;

        public bool GetBool(string name) => m_Bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// Never stops by itself, where Unity's source stops when a clip that doesn't loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}
