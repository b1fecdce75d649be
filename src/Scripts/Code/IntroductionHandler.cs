/*
 * Holds the game frozen at a start screen with snowball input off and the main music playing;
 * StartGame restores time, input and the player UI, then hides this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroductionHandler : MonoBehaviour
{
    private pInput m_PInput;

    [SerializeField]
    private GameObject m_PlayerUI;

    [SerializeField]
    private AudioClip m_MainMusic;

    // Use this for initialization
    void Start ()
    {
        m_PInput = GameObject.Find("Snowball").GetComponent<pInput>();
        m_PInput.enabled = false;

        Time.timeScale = 0;
        AudioManager.AudioManagerInstance.SetMusic(m_MainMusic);
    }
	
	// Update is called once per frame
	void Update ()
	{
	}

    public void StartGame ()
    {
        Time.timeScale = 1;
        m_PInput.enabled = true;
        m_PlayerUI.SetActive(true);
        gameObject.SetActive(false);
    }
}
