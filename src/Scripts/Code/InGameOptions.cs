/*
 * Pushes the music and effects slider values into the shared AudioManager on every frame while
 * this options object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameOptions : MonoBehaviour
{
    [SerializeField]
    private Slider m_MusicSlider;

    [SerializeField]
    private Slider m_SFXSlider;

    void OnEnable()
    {
        
    }

    private void UpdateSliders ()
    {
        UpdateSliders();
    }

    private void Update()
    {
        AudioManager.AudioManagerInstance.AdjustMusicVolume(m_MusicSlider);
        AudioManager.AudioManagerInstance.AdjustSFXVolume(m_SFXSlider);
    }
}
