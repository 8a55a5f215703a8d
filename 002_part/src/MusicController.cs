/*
 * Sets the AudioSource on this object to a given clip and plays it, ignoring requests for the clip
 * already set.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MusicController : MonoBehaviour
{
    AudioSource musicSource;
    private void Awake()
    {
        musicSource = GetComponent<AudioSource>();
    }

    public void ChangeMusic(AudioClip music)
    {
        if (musicSource.clip == music)
            return;

        musicSource.clip = music;
        musicSource.Play();
    }    
}
