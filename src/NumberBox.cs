/*
 * Shows a rolling-digit reveal. AnimateCoroutineCaller stores the final value, hides the particle
 * and restarts a loop that writes a random digit to the label every 0.01 seconds. The loop has no
 * end of its own. StopAnimation halts it, shows the particle and writes the stored value. Reset
 * clears the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberBox : MonoBehaviour
{
    private const float ChangeNumberDelay = 0.01f;

    public Text NumberValueLabel;
    public float RevealDelay;
    public GameObject Particle;

    public string Value;

    private IEnumerator currentAnimateCoroutine;

    public void AnimateCoroutineCaller(string value)
    {
        Value = value;
        Particle.gameObject.SetActive(false);

        // A running animation is stopped before the reference is replaced.
        if (currentAnimateCoroutine != null)
        {
            StopCoroutine(currentAnimateCoroutine);
        }
        currentAnimateCoroutine = AnimateCoroutine(value);
        StartCoroutine(currentAnimateCoroutine);
    }

    public void StopAnimation()
    {
        if (currentAnimateCoroutine != null)
        {
            StopCoroutine(currentAnimateCoroutine);
            Particle.gameObject.SetActive(true);
            NumberValueLabel.text = Value;
        }
    }

    private IEnumerator AnimateCoroutine(string value)
    {
        float startTime = Time.time;
        while (true)
        {
            // Random.Range with int arguments excludes the upper bound, so this gives 0 to 9.
            int randomNumber = Random.Range(0, 10);
            NumberValueLabel.text = randomNumber.ToString();
            yield return new WaitForSeconds(ChangeNumberDelay);
        }
    }

    public void Reset()
    {
        NumberValueLabel.text = "";
    }
}
