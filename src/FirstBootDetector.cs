/*
 * Chooses at startup, from a PlayerPrefs flag, between showing the intro comics and loading the
 * default scene, and starts social sign-in alongside. After the comics, LoadFirstBootScene seeds
 * the shop timer, leaves for the first-boot scene and clears the flag. Every scene change passes
 * through the GC Collector scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class FirstBootDetector : MonoBehaviour
{
    public string FirstBootSceneName;
    public string DefaultSceneName;
    public GameObject IntroComics;
    const string firstBootTag = "First Boot";

    void Start()
    {
        Application.targetFrameRate = 30;
        Social.localUser.Authenticate(ProcessAuthentication);
        DetectFirstBoot();
    }

    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            GauntletMenuController.ReportScore();

        }
        else
            Debug.Log("Failed to authenticate");
    }
    public void DetectFirstBoot()
    {
        // A missing key reads as 1, so a fresh install counts as first boot until the flag is
        // written as 0.
        if (PlayerPrefs.GetInt(firstBootTag, 1) == 1)
            SetFirstBoot();
        else
            SetDefaultBoot();
    }

    void SetFirstBoot()
    {
        IntroComics.SetActive(true);
    }

    public void LoadFirstBootScene()
    {
        StartCoroutine(LoadFirstBootCoroutine());
    }

    IEnumerator LoadFirstBootCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        // Backdates the shop timer by one full ShopRefreshRate, in the same invariant layout as
        // TimeUtilities.DateFormat, so a whole refresh period already counts as elapsed.
        PlayerPrefs.SetString("Shop Refresh Timer", System.DateTime.Now.AddSeconds(-ShopController.ShopRefreshRate).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        LoadSceneAsyncCaller(FirstBootSceneName);
        PlayerPrefs.SetInt(firstBootTag, 0);
    }

    void SetDefaultBoot()
    {
        LoadSceneAsyncCaller(DefaultSceneName);
    }

    public void LoadSceneAsyncCaller(string sceneName)
    {
        StartCoroutine(LoadSceneCoroutineToGCCollector(sceneName));
    }
    IEnumerator LoadSceneCoroutineToGCCollector(string sceneName)
    {
        // This key must match GCCollector.NextSceneTag, which the intermediate scene reads to know
        // where to go next.
        PlayerPrefs.SetString("GC Collector Next Scene", sceneName);
        SceneManager.LoadScene("GC Collector Scene");
        yield return string.Empty;
    }

    IEnumerator LoadSceneCoroutine(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        while (!async.isDone)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
        Debug.Log(sceneName);
    }
}
