/*
 * Play chooses one entry of clips uniformly at random and plays it.
 */
using UnityEngine;

public class SoundOnGoal : MonoBehaviour
{
    public AudioClipPlayer[] clips;
    public float volume = 1;
    void Start()
    {
    }

    void Play()
    {
        clips[Random.Range(0, clips.Length)].Play();
    }
}
