using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An Image gauge. FillAnimationCoroutine fills it from empty to full; DecreaseFillAmount lowers
/// it by a value, sliding down over Duration.
/// </summary>
public class FillAmount : MonoBehaviour
{
    public Image Image;
    public float Duration = 0.5f;

    private float targetFillAmount;
    private IEnumerator currentDecreaseCoroutine;

    public IEnumerator FillAnimationCoroutine()
    {
        float startTime = Time.time;
        Image.fillAmount = 0;
        while (Time.time < startTime + Duration)
        {
            Image.fillAmount = Mathf.Lerp(0, 1, (Time.time - startTime) / Duration);
            yield return null;
        }
        Image.fillAmount = 1;
    }

    /// <summary>
    /// A call made while the gauge is still sliding counts from where that slide ends, so two quick
    /// calls both count. It stops at 0.
    /// </summary>
    public void DecreaseFillAmount(float value)
    {
        float startFillAmount = Image.fillAmount;
        if (currentDecreaseCoroutine != null)
        {
            StopCoroutine(currentDecreaseCoroutine);
            startFillAmount = targetFillAmount;
        }
        targetFillAmount = startFillAmount - value;
        if (targetFillAmount < 0)
        {
            targetFillAmount = 0;
        }
        currentDecreaseCoroutine = DecreaseFillAmountCoroutine(targetFillAmount);
        StartCoroutine(currentDecreaseCoroutine);
    }

    private IEnumerator DecreaseFillAmountCoroutine(float endFillAmount)
    {
        float startTime = Time.time;
        float startFillAmount = Image.fillAmount;
        while (Time.time < startTime + Duration)
        {
            Image.fillAmount = Mathf.Lerp(startFillAmount, endFillAmount, (Time.time - startTime) / Duration);
            yield return null;
        }
        Image.fillAmount = endFillAmount;
        currentDecreaseCoroutine = null;
    }
}
