using UnityEngine;
using UnityEngine.Audio;
using System;

[Serializable]
public class Sound
{
    public string name;

    // AudioClip is a soud-file you can put into the AudioSource
    public AudioClip clip;

    // Slider values from 0-1 to test different volumes
    [Range(0f, 1f)]
    public float volume = 1f;

    [Range(.1f, 3f)]
    public float pitch = 1f;

    // The loop value would let the sound repeat once it finished
    public bool loop;

    // This value you do not need to access in the Unity inspector
    [HideInInspector]
    public AudioSource source;
}

/// <summary>
/// One manager per scene: each clip gets its own AudioSource, and sounds are played by name.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // Making it Singelton
    [HideInInspector] public static SoundManager instance;

    public Sound[] sounds;

    // Accessing before the scene start
    void Awake()
    {
        // If there is no SoundManager and this script
        if (instance == null)
        {
            // Then make this script the only SoundManager Singelton 
            instance = this;
        }
        // Check for more SoundManager
        else
        {
            // Destroy the duplicate
            Destroy(gameObject);
            // Returning here keeps the duplicate from adding sources to an object that is being
            // destroyed.
            return;
        }

        // Because we have more sounds we use a loop
        // For each sound the configured like this:
        foreach (Sound s in sounds)
        {
            // great an AudiSource which is played by the GameObject
            s.source = gameObject.AddComponent<AudioSource>();

            // Configursed thought the in this AudioSource our clip jon 
            s.source.clip = s.clip;

            // and all the vaules we have in the Inspector we set to the AudioSource and repeat that for all sounds
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    /// <summary>
    /// Finds the first sound with this exact name, matching case; an unknown name logs a warning
    /// and returns null instead of throwing.
    /// </summary>
    public Sound Play(string name)
    {
        // Find the sound with the lamda function
        Sound s = Array.Find(sounds, sound => sound.name == name);

        // If no sound found
        if (s == null)
        {
            // Show error message
            Debug.LogWarning("Sound: " + name + " not found");
            return null;
        }

        //Otherwise play the sound
        s.source.Play();

        return s;
    }

    // Do the same thing like Play, but to stop a sound
    public Sound Stop(string name)
    {
        // Uses the same lookup as Play; a missing name gives a warning and null.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found");
            return null;
        }
        s.source.Stop();

        return s;
    }
}
