/*
 * Plays board sounds on this object's AudioSource, picking a clip by enum value or raw index; a
 * new request replaces the clip that is playing.
 */
using UnityEngine;

public enum BoardSfxClip
{
    CLICK, PUT_DICE
}

public class BoardBoxSFXManager : MonoBehaviour
{
    public AudioClip[] clips;
    private AudioSource audioSource;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySFX(BoardSfxClip boardSfxClip){
        // The enum value is used as an array index, so CLICK (0) and PUT_DICE (1) must match the
        // order of clips.
        audioSource.clip = clips[(int)boardSfxClip];
        audioSource.Play();
    }
    public void PlaySFX(int index){
        audioSource.clip = clips[index];
        audioSource.Play();
    }
}
