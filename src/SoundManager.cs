using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource ButtonAudioSource;
    public AudioClip ButtonSound;

    public void PlaySound(AudioSource source, AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
