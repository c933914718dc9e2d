/*
 * Sends any scene change through the GC Collector scene. It stores the target name under the key
 * GCCollector.NextSceneTag reads, then loads that intermediate scene synchronously, and that scene
 * performs the real asynchronous load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void LoadSceneAsyncCaller(string sceneName)
    {
        StartCoroutine(LoadSceneCoroutineToGCCollector(sceneName));
    }

    IEnumerator LoadSceneCoroutineToGCCollector(string sceneName)
    {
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
