/*
 * Keeps an Inspector-set array of named clips with volume, pitch and spatial blend, and gives each
 * one its own AudioSource on this GameObject when the component wakes. Callers then start, stop or
 * query a clip by its name string.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;
    public float SpatialBlend;

    [HideInInspector]
    public AudioSource source;
}

/// <summary>
/// Each Sound gets its own AudioSource in Awake, so Play, Stop and IsPlaying work only after
/// Awake has run.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    [SerializeField]
    private bool SpacialBlend;
    void Awake()
    {
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;

            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.spatialBlend = sound.SpatialBlend;
        }
    }
    public void Play(string name)
    {
        // Array.Find returns the first Sound whose name matches, so with duplicate names the
        // earlier entry wins. With no match it returns null.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
    }
    public bool IsPlaying(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        return s.source.isPlaying;
    }
}
