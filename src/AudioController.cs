using UnityEngine;

/// <summary>
/// Plays the app's sound effects through the AudioSource beside it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioController : ApacheComponent
{
    public enum SoundEffects
    {
        Tap
    }

    /// <summary>
    /// One clip per sound effect, in SoundEffects order.
    /// </summary>
    public AudioClip[] SoundEffectClips;

    private AudioSource audioSource;

    public static AudioController Instance { get; private set; }

    protected void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySoundEffect(SoundEffects soundEffect)
    {
        audioSource.PlayOneShot(SoundEffectClips[(int)soundEffect]);
    }
}
