/*
 * Plays the "click" sound through the scene's AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioMG : MonoBehaviour
{

    public void SoundClick()
    {
        FindObjectOfType<AudioManager>().Play("click");
        Debug.LogWarning("PLAY");
    }
}
