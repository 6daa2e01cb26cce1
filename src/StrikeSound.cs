/*
 * Play chooses one of clips at random and plays it.
 */
using UnityEngine;

public class StrikeSound : MonoBehaviour
{
    public AudioClipPlayer[] clips;
	void Start ()
	{
	}

	void Play()
	{
		clips[Random.Range(0, clips.Length)].Play();
	}
}
