/*
 * Resets the static score before loading the named scene for a fresh game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingScreenController : MonoBehaviour
{
    public void NewGame (string sceneToLoad)
    {
        ScoreController.ResetScore();
        SceneManager.LoadScene(sceneToLoad);
    }
}
