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
        
    }
}
