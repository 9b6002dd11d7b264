/*
 * Builds three 2D audio sources and a name-to-clip table, and plays clips by name. Init must run
 * first, since it sets Instance, the sources and SoundsDict. Every play method throws
 * KeyNotFoundException for an unknown name. Each method checks one source's mute flag before
 * playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip[] allClips;

    public AudioSource BgmAudioSource;
    public AudioSource ButtonAudioSoure;
    public AudioSource GameSoundSource;

    public List<AudioSource> audioSources;

    //可以通过字典取到你要播放的音乐片段
    public Dictionary<string, AudioClip> SoundsDict;

    public void Init(bool musicMute, bool soundMute)
    {
        // Instance is assigned here rather than on load, so it stays null until Init is called.
        Instance = this;
        BgmAudioSource = gameObject.AddComponent<AudioSource>();
        BgmAudioSource.spatialBlend = 0;
        BgmAudioSource.mute = musicMute;
        BgmAudioSource.loop = true;

        ButtonAudioSoure = gameObject.AddComponent<AudioSource>();
        ButtonAudioSoure.spatialBlend = 0;
        ButtonAudioSoure.mute = soundMute;
        ButtonAudioSoure.loop = false;

        GameSoundSource = gameObject.AddComponent<AudioSource>();
        GameSoundSource.spatialBlend = 0;
        GameSoundSource.mute = soundMute;
        GameSoundSource.loop = false;

        SoundsDict = new Dictionary<string, AudioClip>();
        // Clip names are keys, so two clips with the same name make Dictionary.Add throw
        // ArgumentException.
        for (int i = 0; i < allClips.Length; i++)
        {
            //通过for循环将音乐片段添加到字典中
            //item.name 音乐名既是key
            //字典的查找规则是获取key名中的值既item值
            SoundsDict.Add(allClips[i].name, allClips[i]);
        }

        audioSources = new List<AudioSource>();
        AddSource(ButtonAudioSoure);
        AddSource(GameSoundSource);
    }

    /// <summary>
    /// When muted it returns before setting the clip, so unmuting later does not start any music by
    /// itself. Assigning clip and calling Play restarts from the beginning, even if the clip is the
    /// same.
    /// </summary>
    public void PlayBackGroundMusic(string bgmClip)
    {
        if (BgmAudioSource.mute) { return; }
        BgmAudioSource.clip = SoundsDict[bgmClip];
        BgmAudioSource.Play();
    }

    /// <summary>
    /// Plays on GameSoundSource and checks that source's mute flag.
    /// </summary>
    public void PlayButtonSound(string clip)
    {
        if (GameSoundSource.mute) { return; }
        GameSoundSource.clip = SoundsDict[clip];
        GameSoundSource.Play();
    }

    /// <summary>
    /// Plays on ButtonAudioSoure and checks that source's mute flag.
    /// </summary>
    public void PlayGameSound(string clip)
    {
        if (ButtonAudioSoure.mute) { return; }
        ButtonAudioSoure.clip = SoundsDict[clip];
        ButtonAudioSoure.Play();
    }

    /// <summary>
    /// Skips a source already in the list, so adding the same source twice still leaves one entry.
    /// </summary>
    public void AddSource(AudioSource aud)
    {
        if (audioSources.Contains(aud))
        {
            return;
        }
        audioSources.Add(aud);
    }

    /// <summary>
    /// Interface sounds and game sounds both play here, through PlayGameSound.
    /// </summary>
    public void PlayAudio(string clip)
    {
        PlayGameSound(clip);
    }

    public void PlayAudio(string clip, float delay)
    {
        StartCoroutine(PlayAudioLater(clip, delay));
    }

    /// <summary>
    /// The mute check runs after the wait, so the mute state at play time decides. If this object
    /// is disabled or destroyed first, the coroutine stops and nothing plays.
    /// </summary>
    IEnumerator PlayAudioLater(string clip, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayGameSound(clip);
    }

    /// <summary>
    /// Voices go through PlayButtonSound's source; with uninterrupted set, a voice still playing is
    /// not cut off by the next one.
    /// </summary>
    public void PlayAudioUninterrupted(string clip, bool uninterrupted)
    {
        // With uninterrupted false, this behaves exactly like PlayButtonSound.
        if (uninterrupted && GameSoundSource.isPlaying) { return; }
        PlayButtonSound(clip);
    }

    public float BGMVolume
    {
        get { return BgmAudioSource.volume; }
        set { BgmAudioSource.volume = value; }
    }

    /// <summary>
    /// Plays on the given source but checks GameSoundSource's mute flag.
    /// </summary>
    public void PlayAudio(AudioSource aud, string clipName)
    {
        if (GameSoundSource.mute) { return; }
        aud.clip = SoundsDict[clipName];
        aud.Play();
    }
}
