/*
 * Waits Delay seconds of scaled time, then asks the DJ skill controller to activate the banner at
 * Index.
 */
using System.Collections;
using UnityEngine;

public class DjSkillBannerActivatorEventAction : EventAction
{
    public float Delay;
    public int Index;
    public DJSkillController DJSkillController;

    public override void EventEndingAction()
    {
        // The coroutine runs on this component, so its GameObject must be active.
        StartCoroutine(ActivateBannerCoroutine());
    }

    private IEnumerator ActivateBannerCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        DJSkillController.ActivateBanner(this.Index);
    }
}
