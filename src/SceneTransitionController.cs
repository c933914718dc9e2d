/*
 * Covers scene changes with an animated transition that shows a tip. A load plays the Enter
 * animation, waits for it in real time, then loads the target asynchronously; Initialize in the
 * new scene resets Time.timeScale and plays Exit. LoadSceneAsyncCaller goes through an
 * intermediate scene and leaves the previous and requested scene names in PlayerPrefs.
 * ReloadSceneCaller loads the current scene directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneTransitionController : Controller
{
    private const string gcCollectorSceneName = "GC Collector Scene";
    public Animator TransitionAnimator;
    public AnimationClip EntranceAnimationClip;
    public AnimationClip ExitAnimationClip;
    public Text TipsValueLabel;
    public StringCollections StringCollections;

    public override void Initialize()
    {
        // Makes the new scene start at normal speed, whatever timeScale was left set before.
        Time.timeScale = 1;
        TransitionAnimator.SetTrigger("Exit");
    }

    public void ReloadSceneCaller()
    {
        StartCoroutine(LoadSceneCoroutine(SceneManager.GetActiveScene().name));
    }

    public void LoadSceneAsyncCaller(string sceneName)
    {
        StartCoroutine(LoadSceneCoroutineToGCCollector(sceneName));
    }

    private IEnumerator LoadSceneCoroutineToGCCollector(string sceneName)
    {
        PlayerPrefs.SetString("GC Collector Previous Scene", SceneManager.GetActiveScene().name);
        PlayerPrefs.SetString("GC Collector Next Scene", sceneName);

        yield return LoadSceneCoroutine(gcCollectorSceneName);
    }

    private IEnumerator LoadSceneCoroutine(string sceneName)
    {
        TipsValueLabel.text = StringCollections.GetTip();

        TransitionAnimator.SetTrigger("Enter");
        // Uses a realtime wait so the cover animation finishes even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(EntranceAnimationClip.length);
        yield return new WaitForEndOfFrame();
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }

    public string GetCurrentSceneName ()
    {
        return SceneManager.GetActiveScene().name;
    }
}
