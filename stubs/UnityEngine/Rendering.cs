// Engine stand-in: cameras, renderers, particles, lights and audio. Nothing is drawn and no sound
// is played: an AudioSource only keeps whether it is playing, for as long as its clip lasts.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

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
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(Screen.width / 2f, Screen.height / 2f, Vector3.Distance(position, transform.position)); }
    }

    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; public void Clear() { } }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour { public float intensity = 1f, range = 10f; public Color color = Color.white; public LightType type = LightType.Point; }

    public class ParticleSystem : Component
    {
        [SerializeField] bool m_Emission = true;
        [NonSerialized] bool m_Playing;
        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Clear() { }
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
        public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f, time;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause;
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
            m_End = Time.realtimeSinceStartup + (clip != null ? clip.length : 0f);
        }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { m_Playing = true; }
    }
}
