/*
 * Sets up the main menu: after the base Start it turns off multi-touch and shows the TestButtons
 * only in debug builds. It also offers a wipe of all saved prefs followed by a load of the
 * FirstBootDetector scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuArchitect : Architect {
    public EnergyController EnergyController;
    public GemShopController GemShopController;
    public SceneController  SceneController;
    public BandInventoryController BandInventortController;
    public AudioClip               DefaultOpenWindowAudioClip;
    public GameObject[]             TestButtons;
    protected override void Start() {
        base.Start();
        Input.multiTouchEnabled = false;
        // Buttons are hidden first so that non-debug builds never show them.
        TestButtonsSetActive(false);

        if (Debug.isDebugBuild) {
            TestButtonsSetActive(true);
        }
    }

    public void TestButtonsSetActive(bool active)
    {
        for (int i = 0; i < TestButtons.Length; i++)
        {
            TestButtons[i].SetActive(active);
        }
    }

    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        SceneController.LoadScene("FirstBootDetector");
    }

    public void PlayDefaultOpenWindowAudioClip()
    {
        SoundEffectsController.PlaySoundEffect(DefaultOpenWindowAudioClip);
    }
}
