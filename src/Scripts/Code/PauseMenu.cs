/*
 * Pause menu buttons: swap between the main and options panels, load the "MainMenu" scene, or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {
    [SerializeField]
    private GameObject m_MainPanel;
    [SerializeField]
    private GameObject m_OptionsPanel;

	public void DisplayOptions ()
    {
        m_MainPanel.SetActive(false);
        m_OptionsPanel.SetActive(true);
    }
    public void DisplayMain()
    {
        m_OptionsPanel.SetActive(false);
        m_MainPanel.SetActive(true);
    }

    public void MainMenu ()
    {
        // Loads the menu without resetting the score; MainMenuController.NewGame does that.
        SceneManager.LoadScene("MainMenu");
    }

    public void ExitGame ()
    {
        Application.Quit();
    }
}
