/*
 * Keeps a persistent audio object that gives each configured Sound its own AudioSource, plays
 * sounds by name with random volume and pitch spread, and starts the next of three music tracks
 * (M1, M2, M3, in a loop) every 240 seconds of scaled time.
 */
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] sounds;
    int NextTrack = 0;
    /// <summary>
    /// Starts at the switch threshold so the first Update plays M1 at once.
    /// </summary>
    float Timer = 240;
    void Awake()
    {
        // The first instance survives scene loads, and a later copy destroys its own object.
        if (instance != null)
        {
            Destroy(this.gameObject);
        } else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.playOnAwake = s.awake;
        }
    }

    public void Play(string sound)
    {
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        // Variance is a fraction spread evenly around the base, so volume 1 with variance 0.2
        // gives a value between 0.9 and 1.1.
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        s.source.Play();
    }

    private void Start()
    {

    }

    public void Update()
    {
        // Time.deltaTime follows Time.timeScale, which CameraMovement sets from the simulation
        // speed, so at speed 0 the track never changes.
        Timer += Time.deltaTime;
        if (Timer >= 240)
        {
            Timer = 0;
            if (NextTrack == 0)
            {
                NextTrack++;
                Play("M1");
            }
            else if (NextTrack == 1)
            {
                NextTrack++;
                Play("M2");
            }
            else if (NextTrack == 2)
            {
                NextTrack = 0;
                Play("M3");
            }
        }
    }
}
