/*
 * Runs the main menu: starting a new game with a reset score, quitting, and sliding option panels
 * in and out through each panel's Animator "SlideIn" flag, with one panel tracked as current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {
    private GameObject m_CurrentPanel = null;
    private bool m_Status;
    private bool m_PanelCheck;

	public void NewGame(string sceneToLoad)
    {
        ScoreController.ResetScore();
        SceneManager.LoadScene(sceneToLoad);
    }

    public void TogglePanel (GameObject panel)
    {
        m_PanelCheck = false;
        // A different panel pushes the old one behind in sibling order and slides it out before
        // bringing the new one to the front; choosing the current panel again just toggles it.
        if (m_CurrentPanel != panel)
        {
            if (m_CurrentPanel == null)
            {
                panel.GetComponent<Animator>().SetBool("SlideIn", true);
            }
            else
            {
                m_CurrentPanel.transform.SetAsFirstSibling();
                m_CurrentPanel.GetComponent<Animator>().SetBool("SlideIn", false);
                panel.transform.SetAsLastSibling();
                panel.GetComponent<Animator>().SetBool("SlideIn", true);
            }
            m_CurrentPanel = panel;
            m_Status = true;
        }
        else
        {
            m_Status = !m_Status;
            m_CurrentPanel.GetComponent<Animator>().SetBool("SlideIn", m_Status);
        }
    }

    public void CloseExitPanel (GameObject panel)
    {
        // Acts on m_CurrentPanel, so TogglePanel must have run first; the flag lets it close only
        // once until the next toggle.
        if (!m_PanelCheck)
        {
            m_CurrentPanel.GetComponent<Animator>().SetBool("SlideIn", false);
            m_Status = false;
            m_PanelCheck = true;
        }
    }

    public void ExitGame ()
    {
        Application.Quit();
    }
}
