// Replacement of the free-kick kit's AudioManager: plays a sound effect by its name.
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager share;

    [SerializeField]
    private AudioSource _source;

    /// <summary>
    /// Indexed by SOUND_NAME.
    /// </summary>
    [SerializeField]
    private AudioClip[] _clips;

    void Awake()
    {
        share = this;
    }

    public void playSoundSFX(SOUND_NAME soundName)
    {
        _source.PlayOneShot(_clips[(int)soundName]);
    }
}
