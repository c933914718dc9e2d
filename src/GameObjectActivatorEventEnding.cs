/*
 * After Delay seconds, sets every listed object active or inactive according to Active, which
 * defaults to true.
 */
using System.Collections;
using UnityEngine;

public class GameObjectActivatorEventEnding : EventAction
{
    public float Delay;
    public bool Active = true;
    public GameObject[] GameObjectsToActivate;

    public override void EventEndingAction()
    {
        // Unity won't start a coroutine on an inactive object, so this component must be active.
        StartCoroutine(ActivationCoroutine());
    }

    private IEnumerator ActivationCoroutine()
    {
        yield return new WaitForSeconds(Delay);

        for (int i = 0; i < GameObjectsToActivate.Length; i++)
        {
            GameObjectsToActivate[i].SetActive(this.Active);
        }
    }
}
