/*
 * When the boss intro ends, switches the background music to the boss clip. It then plays two fill
 * animations in order: the boss life bar, then the boss event bar. Yielding on each nested
 * coroutine makes the second wait for the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossIntroEventEnding : EventAction 
{
    public AudioClip BossAudioClip;

    public BackgroundMusicController BackgroundMusicController;

    public FillAmount BossEventFillAmount;
    public FillAmount BossLifeFillAmount;

    public override void EventEndingAction()
    {
        StartCoroutine(FillAmountCoroutine());
    }

    private IEnumerator FillAmountCoroutine()
    {
        BackgroundMusicController.ChangeBackgroundMusic(BossAudioClip);

        yield return StartCoroutine(BossLifeFillAmount.FillAnimationCoroutine());
        yield return StartCoroutine(BossEventFillAmount.FillAnimationCoroutine());
    }
}
