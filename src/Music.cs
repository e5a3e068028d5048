/*
 * Holds the game's audio. Start loops the background music on one source, and PlaySFX fires effect
 * clips as one-shots on a second source, so effects can overlap without stopping the music.
 */
using UnityEngine;

public class Music : MonoBehaviour
{

    public AudioClip musicClip;
    public AudioSource musicAudioSource;
    public AudioSource vfxAudioSource;

    public AudioClip push;

    public AudioClip youwin;
    public AudioClip youlose;

    // Start is called before the first frame update
    void Start()
    {
        musicAudioSource.clip = musicClip;
        musicAudioSource.loop = true;
        musicAudioSource.Play();
    }

    public void PlaySFX(AudioClip clip)
    {
        vfxAudioSource.clip = clip;
        vfxAudioSource.PlayOneShot(clip);
    }
}
