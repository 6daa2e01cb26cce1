using UnityEngine;

/// <summary>
/// Add this to anything for making it play a sound when it collides
/// </summary>
public class SoundOnCollision : MonoBehaviour
{
    public AudioClipPlayer[] clips;
    /// <summary>
    /// Random.Range excludes the upper bound, so each entry is equally likely; an empty slot gives
    /// silence.
    /// </summary>
    void OnCollisionEnter()
    {
        AudioClipPlayer clip = clips[Random.Range(0, clips.Length)];
        if (!clip) return;
        clip.Play();
    }
}
