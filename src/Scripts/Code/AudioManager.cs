/*
 * Plays background music through one AudioSource and short sound effects through a pool of sources
 * filled at startup. Awake keeps a single instance alive across scene loads and destroys any later
 * copy, so other scripts reach it through AudioManagerInstance. PlaySFX hands each clip to the
 * next pool slot in turn, and the volume methods accept either a raw value or a UI slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager AudioManagerInstance { get; private set; }

    [SerializeField]
    private AudioSource m_MusicSource;

    [SerializeField]
    private AudioSource[] m_SFXSource;

    public int Channels = 15;

    /// <summary>
    /// Pool slot for the next effect; PlaySFX advances it after each clip and it wraps from
    /// Channels - 1 back to 0.
    /// </summary>
    private int m_bestIndex;
    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < Channels; i++)
        {
            gameObject.AddComponent<AudioSource>();
        }
        m_bestIndex = 0;
        // Reads back every AudioSource on this object, including the ones just added, and replaces
        // whatever array was set in the inspector.
        m_SFXSource = gameObject.GetComponents<AudioSource>();
    }

    void Awake ()
    {
        if (AudioManagerInstance != null && AudioManagerInstance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            AudioManagerInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SetMusic (AudioClip musicClip)
    {
        m_MusicSource.clip = musicClip;
        m_MusicSource.Play();
    }

    public void PlaySFX (AudioClip sfxClip)
    {
        m_SFXSource[m_bestIndex].clip = sfxClip;
        m_SFXSource[m_bestIndex].Play();
        CycleBestIndex();
    }

    public void AdjustSFXVolume (float volume)
    {
        foreach (AudioSource sound in m_SFXSource)
        {
            sound.volume = volume;
        }
    }

    public void AdjustSFXVolume (Slider volumeSlider)
    {
        foreach (AudioSource sound in m_SFXSource)
        {
            sound.volume = volumeSlider.value;
        }
    }

    public void AdjustMusicVolume (float volume)
    {
        m_MusicSource.volume = volume;
    }

    public void AdjustMusicVolume (Slider volumeSlider)
    {
        m_MusicSource.volume = volumeSlider.value;
    }

    private void CycleBestIndex ()
    {
        if (m_bestIndex == Channels - 1)
        {
            m_bestIndex = 0;
        }
        else
        {
            m_bestIndex++;
        }
    }
}
