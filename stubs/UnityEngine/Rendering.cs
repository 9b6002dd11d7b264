// Engine stand-in: cameras, renderers, particles and audio. Nothing is drawn and no sound
// is played: an AudioSource only keeps whether it is playing, for as long as its clip lasts.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Camera c in Engine.LiveComponents(typeof(Camera)))
                {
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (any == null) any = c;
                }
                return any;
            }
        }
        /// <summary>
        /// The screen point is ignored. Unity casts through it, but this ray always runs along the
        /// camera's forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        [SerializeField] bool m_Emission = true;
        [NonSerialized] bool m_Playing;
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.m_Emission; } set { m_System.m_Emission = value; } }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public bool loop, mute;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_End;

        public bool isPlaying
        {
            get { return m_Playing && enabled && gameObject.activeInHierarchy && (loop || Time.realtimeSinceStartup < m_End); }
        }
        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            m_Playing = true;
            // The end time ignores pitch. In Unity, a pitch of 2 ends the clip in half its length.
            m_End = Time.realtimeSinceStartup + (clip != null ? clip.length : 0f);
        }
        public void Stop() { m_Playing = false; }
    }
}
