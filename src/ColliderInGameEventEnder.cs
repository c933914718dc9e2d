/*
 * Deactivates this trigger and ends the linked event when a collider tagged Character enters it.
 */
using UnityEngine;

public class ColliderInGameEventEnder : InGameEventEnder
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Character"))
        {
            gameObject.SetActive(false);
            this.EndEvent();
        }
    }
}
