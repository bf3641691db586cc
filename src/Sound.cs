/*
 * Holds the Inspector-editable playback settings for one audio clip, plus the AudioSource assigned
 * to play it, which is hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume = 0.75f;
    [Range(0f, 1f)]
    public float volumeVariance=0.1f;
    [Range(0.1f, 3f)]
    public float pitch = 1f;
    [Range(0f, 1f)]
    public float pitchVariance = 0.1f;

    public bool loop=false;
    public bool awake=false;

    [HideInInspector]
    public AudioSource source;

}
