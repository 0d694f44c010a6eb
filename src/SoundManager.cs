using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum Sound { MENU_BG, BG_MUSIC2, COMPLETE }

    private static SoundManager instance;
    /// <summary>
    /// One AudioSource for each Sound, in its order.
    /// </summary>
    public AudioSource[] sounds = new AudioSource[0];

    void Awake()
    {
        instance = this;
    }

    public static SoundManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// A sound already playing goes on.
    /// </summary>
    public void Play(Sound sound)
    {
        if (!sounds[(int)sound].isPlaying)
            sounds[(int)sound].Play();
    }

    public void StopSound(Sound sound)
    {
        sounds[(int)sound].Stop();
    }
}
