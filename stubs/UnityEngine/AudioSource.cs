// Engine stand-in: UnityEngine.AudioSource and AudioClip (a clip plays for its length, in unscaled time).
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float maxDistance { get; set; } = 500f;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        /// <summary>
        /// The one-shot clips still sounding, with the time left of each.
        /// </summary>
        internal readonly System.Collections.Generic.List<(AudioClip clip, float left)> oneShots = new System.Collections.Generic.List<(AudioClip, float)>();

        private void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        private void OnDisable() => Stop();

        public void Play()
        {
            isPlaying = clip != null && isActiveAndEnabled;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
            oneShots.Clear();
        }

        /// <summary>
        /// volumeScale is ignored in this stub, while in Unity it scales the clip's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null && isActiveAndEnabled)
            {
                oneShots.Add((clip, clip.length));
            }
        }

        internal void Advance(float seconds)
        {
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                var left = oneShots[i].left - seconds * pitch;
                if (left <= 0f)
                {
                    oneShots.RemoveAt(i);
                }
                else
                {
                    oneShots[i] = (oneShots[i].clip, left);
                }
            }
            if (!isPlaying)
            {
                return;
            }
            time += seconds * pitch;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0f)
                {
                    time %= clip.length;
                }
                else
                {
                    isPlaying = false;
                    time = 0f;
                }
            }
        }
    }
}
