/*
 * Forwards its clip, volume, loop flag and mixer group to SoundManager, optionally at Start;
 * playInBackground routes playback through the fading background channel.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioClipPlayer : MonoBehaviour
{
	public AudioClip clip;

	public AudioMixerGroup output;

	public bool playOnAwake;

	public bool loop;

	public bool playInBackground;
	[Range(0, 1)]
	public float volume = 1;



	private void Start()
	{
		if (playOnAwake)
		{
			Play();
		}
	}

	public void Play()
	{
		if(playInBackground)
			SoundManager.PlayInBackground(clip, volume, loop, output);
		else
			SoundManager.Play(clip, volume, loop, output);
	}

}
