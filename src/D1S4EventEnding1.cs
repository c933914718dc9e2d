/*
 * Sets up the scene after the tutorial event: activates the vocalist's target getter and the
 * roadie, activates each zombie DJ's target setter aimed at the vocalist, and shows the tutorial
 * button while that tutorial is unfinished.
 */
using UnityEngine;
using UnityEngine.UI;

public class D1S4EventEnding1 : EventAction
{
    public string TutorialSceneName;
    public Button TutorialButton;
    public TargetSetter[] ZombieDjsTargetSetters;
    public TargetGetter VocalistTargetGetter;
    public GameObject RoadieGameObject;

    public override void EventEndingAction()
    {
        // Activation runs first, so the vocalist's getter is active before the DJs target it.
        ActivateGameObjects();
        SetZombieTargetSetters();
        SetSceneExit();
    }

    private void SetSceneExit()
    {
        // The key is the scene name plus " Completed"; a missing key reads as 0, so the button
        // shows until a nonzero value is stored.
        if (PlayerPrefs.GetInt(this.TutorialSceneName + " Completed", 0) == 0)
        {
            this.TutorialButton.gameObject.SetActive(true);
        }
    }

    private void ActivateGameObjects()
    {
        this.VocalistTargetGetter.gameObject.SetActive(true);
        this.RoadieGameObject.gameObject.SetActive(true);
    }

    private void SetZombieTargetSetters()
    {
        for (int i = 0; i < ZombieDjsTargetSetters.Length; i++)
        {
            this.ZombieDjsTargetSetters[i].gameObject.SetActive(true);
            this.ZombieDjsTargetSetters[i].InitializeHasTarget(VocalistTargetGetter);
        }
    }
}
