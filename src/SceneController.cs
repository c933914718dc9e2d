/*
 * Loads scenes synchronously by name and reports the active scene's name, with no transition
 * animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : Controller
{
    public override void Initialize()
    {
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
