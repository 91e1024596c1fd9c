using UnityEngine;

public enum SfxClip
{
    GOLD, HP, LEVEL, DICE_ROLL
}

/// <summary>
/// Sounds of the rewards and the ad reroll, on the object "SFXManager".
/// </summary>
public class SFXManager : MonoBehaviour
{
    public AudioClip[] clips;
    private AudioSource audioSource;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// The enum value is used as the index into clips, so clip order must follow SfxClip.
    /// </summary>
    public void PlaySFX(SfxClip sfxClip)
    {
        audioSource.clip = clips[(int)sfxClip];
        audioSource.Play();
    }
}
