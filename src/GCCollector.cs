/*
 * Runs the intermediate loading scene: it shows a tip and reads the target scene name stored in
 * PlayerPrefs. It then loads that scene asynchronously while unloading unused assets and forcing
 * garbage collection.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GCCollector : MonoBehaviour
{
    public const string PreviousSceneTag = "GC Collector Previous Scene";
    public const string NextSceneTag = "GC Collector Next Scene";

    public Text TipsValueLabel;
    public StringCollections StringCollections;

    void Start()
    {
        StartCoroutine(UnloadCoroutine());
        TipsValueLabel.text = StringCollections.GetTip();
    }

    IEnumerator UnloadCoroutine()
    {
        yield return null;
        // A missing key yields an empty scene name.
        LoadSceneAsyncCaller(PlayerPrefs.GetString(NextSceneTag, string.Empty));
    }

    public void LoadSceneAsyncCaller(string sceneName)
    {
        StartCoroutine(LoadSceneCoroutine(sceneName));
    }

    IEnumerator LoadSceneCoroutine(string sceneName)
    {
        yield return new WaitForEndOfFrame();

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        AsyncOperation unloader = Resources.UnloadUnusedAssets();

        while (!async.isDone)
        {   
            // On each frame while the load runs, waits for the asset unload to finish before
            // calling GC.Collect, so collection happens once per frame after unloading.
            while(!unloader.isDone)
            {
                yield return null;
            }

            GC.Collect();
            yield return null;
        }
        async.allowSceneActivation = true;
    }
}
