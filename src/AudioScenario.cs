/*
 * Plays audioPlayers in order, waiting delaysFromStart[i] after the previous clip starts before
 * playing clip i, so entry 0 is never read. With loopAfter above zero, Play reschedules itself and
 * restarts the sequence.
 */
using UnityEngine;

public class AudioScenario : MonoBehaviour
{
	public AudioClipPlayer[] audioPlayers;
	public float[] delaysFromStart;

	public float loopAfter;

	public bool playOnAwake;

	private int nextAudio;


	private void Start()
	{
		if (playOnAwake)
		{
			Play();
		}
	}

	public void Play()
	{
		if (loopAfter > 0)
		{
			Invoke("Play", loopAfter);
		}
		nextAudio = 0;
		PlayNext();
	}

	private void PlayNext()
	{
		audioPlayers[nextAudio].Play();
		nextAudio++;
		if (nextAudio < audioPlayers.Length)
		{
			Invoke("PlayNext", delaysFromStart[nextAudio]);
		}
	}
}
