/*
 * Holds helpers that turn GameObjects on or off: a configured list, one assigned object, this
 * object's parent, or this object itself.
 */
using UnityEngine;

public class Deactivator : MonoBehaviour
{
    public GameObject GameObjectToDeactivate;
    public ActiveGameObject[] ActiveGameObjects;

    public void ActivateGameObjects()
    {
        for (var i = 0; i < ActiveGameObjects.Length; i++)
        {
            // Each entry is set to its own Active flag, so one call can both show and hide
            // objects.
            ActiveGameObjects[i].GameObject.SetActive(ActiveGameObjects[i].Active);
        }
    }

    public void DeactivateGameObject()
    {
        GameObjectToDeactivate.SetActive(false);
    }

    public void DeactivateParent()
    {
        transform.parent.gameObject.SetActive(false);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
