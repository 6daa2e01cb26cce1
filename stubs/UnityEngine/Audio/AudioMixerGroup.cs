// Engine stand-in: UnityEngine.Audio.AudioMixerGroup.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
