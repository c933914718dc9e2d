/*
 * Animates a UI image's fill back and forth between Min and Max using real time, so it keeps
 * moving while timeScale is 0. Each leg lerps from the current fill to its target over Speed
 * seconds, snaps to the target, then starts the opposite leg. The running leg is kept in a field
 * so that the parameterless StopCoroutine can halt the loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DjSkillPowerGuage : MonoBehaviour
{
    /// <summary>
    /// Max and Min are read on every frame, so changes made while a leg is running take effect at
    /// once.
    /// </summary>
    public float Max;
    public float Min;

    public float Speed;

    public Image PowerGuageImage;

    private IEnumerator currentFillAmountCoroutine;

    public void PowerGuageFillAmoutCaller()
    {
        currentFillAmountCoroutine = PowerGuageFillAmountCoroutineMax();
        StartCoroutine(currentFillAmountCoroutine);
    }

    /// <summary>
    /// This parameterless overload stops the stored leg and leaves the fill at its current value.
    /// </summary>
    public void StopCoroutine()
    {
        StopCoroutine(currentFillAmountCoroutine);
    }

    private IEnumerator PowerGuageFillAmountCoroutineMax()
    {
        float startTime = Time.realtimeSinceStartup;
        float startFillAmount = PowerGuageImage.fillAmount;
        while (Time.realtimeSinceStartup < startTime + Speed)
        {
            // For example, going from 0.3 toward Max 0.8 with Speed 0.5, the fill is 0.55 after
            // 0.25 s.
            float fillAmount = Mathf.Lerp(startFillAmount, Max, (Time.realtimeSinceStartup - startTime) / Speed);
            PowerGuageImage.fillAmount = fillAmount;
            yield return null;
        }

        PowerGuageImage.fillAmount = Max;

        // Starting the next leg here replaces the stored handle, so the stop method always targets
        // the leg that is running.
        currentFillAmountCoroutine = PowerGuageFillAmountCoroutineMin();
        StartCoroutine(currentFillAmountCoroutine);
    }

    private IEnumerator PowerGuageFillAmountCoroutineMin()
    {
        float startTime = Time.realtimeSinceStartup;
        float startFillAmount = PowerGuageImage.fillAmount;
        while (Time.realtimeSinceStartup < startTime + Speed)
        {
            float fillAmount = Mathf.Lerp(startFillAmount, Min, (Time.realtimeSinceStartup - startTime) / Speed);
            PowerGuageImage.fillAmount = fillAmount;
            yield return null;
        }

        PowerGuageImage.fillAmount = Min;

        currentFillAmountCoroutine = PowerGuageFillAmountCoroutineMax();
        StartCoroutine(currentFillAmountCoroutine);
    }
}
