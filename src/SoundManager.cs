/*
 * Keeps one persistent pool of AudioSources: the first instance survives scene loads, and any
 * later one destroys itself. Play takes a pooled source that is not playing, or adds a new one to
 * the manager's object, then configures and starts it. PlayInBackground also fades out the
 * previous background source. The static methods need an instance to have awoken first, since
 * instance and sources are set there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    private static List<AudioSource> sources;
    private static AudioSource background;
    public float fadeSpeed = 1;
    void Awake()
    {
        if (instance == null)
        {
            sources = new List<AudioSource>();
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public static AudioSource Play(AudioClip clip, float volume = 1, bool loop = false, AudioMixerGroup output = null)
    {
        AudioSource source = GetSource();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.outputAudioMixerGroup = output;
        source.Play();
        return source;
    }



    public static AudioSource PlayInBackground(AudioClip clip, float volume = 1, bool loop = false, AudioMixerGroup output = null)
    {
        // The previous background source fades while the new one starts; on the first call there
        // is none, and a finished one may be reused for the new clip, so FadeOut returns at once.
        instance.StartCoroutine(instance.FadeOut(background));
        background = Play(clip, volume, loop, output);
        return background;
    }

    public static AudioSource PlayRandom(AudioClip[] clips, float volume = 1, bool loop = false, AudioMixerGroup output = null)
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
        // picked.
        AudioClip clip = clips[Random.Range(0, clips.Length)];
        return Play(clip, volume, loop, output);
    }

    /// <summary>
    /// Looping sources keep playing, so they are never handed out; when every source is busy, the
    /// pool grows by one.
    /// </summary>
    private static AudioSource GetSource()
    {
        foreach (AudioSource source in sources)
        {
            if (source.isPlaying == false)
            {
                return source;
            }
        }
        AudioSource src = CreateSource();
        src.maxDistance = 100;
        sources.Add(src);
        return src;
    }

    static AudioSource CreateSource()
    {
        return instance.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Lowers the volume by fadeSpeed per second, then stops the source so GetSource can reuse it;
    /// with fadeSpeed 1, a source at volume 0.5 fades in about half a second.
    /// </summary>
    IEnumerator FadeOut(AudioSource source)
    {
        if (source == null || !source.isPlaying)
        {
            yield break;
        }
        while (source.volume > 0)
        {
            source.volume -= fadeSpeed * Time.deltaTime;
            yield return null;
        }
        source.Stop();
    }

}
