// Stand-ins for the small Realistic Car Controller asset classes (outside code) the game's scripts
// use: the skidmark manager (nothing is drawn here), the audio source factory, the AI brake zone
// and the AI waypoint container.
using System.Collections.Generic;
using UnityEngine;

public class RCC_Skidmarks : MonoBehaviour
{
}

public class RCC_CreateAudioSource
{
    /// <summary>An AudioSource on a new child of go; a one-shot source is destroyed when its clip ends.</summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.SetParent(go.transform, false);
        AudioSource source = audioObject.AddComponent<AudioSource>();
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;
        source.spatialBlend = 1f;
        if (playNow) source.Play();
        if (destroyAfterFinished) Object.Destroy(audioObject, audioClip != null ? audioClip.length : 0f);
        return source;
    }
}

public class RCC_AIBrakeZone : MonoBehaviour
{
    public float targetSpeed = 50f;
}

public class AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public Transform target;
}
