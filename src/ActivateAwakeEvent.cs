/*
 * On Start, checks the Requirements once and sets every listed GameObject to its configured Active
 * flag when they are met, or to the opposite flag when they are not. Requirements that change
 * after Start are not applied again. For example, an entry with Active true is shown when the
 * requirements are met and hidden otherwise.
 */
using UnityEngine;

public class ActivateAwakeEvent : MonoBehaviour
{
    public Requirements Requirements;
    public GameObjectActive[] GameObjectActives;

    void Start()
    {
        if (Requirements.HasMetRequirements())
        {
            SetMetRequirements();
        }
        else
        {
            SetNotMetRequirements();
        }
    }

    private void SetMetRequirements()
    {
        for (int i = 0; i < GameObjectActives.Length; i++)
        {
            GameObjectActives[i].GameObjectToModify.SetActive(GameObjectActives[i].Active);
        }
    }

    private void SetNotMetRequirements()
    {
        for (int i = 0; i < GameObjectActives.Length; i++)
        {
            GameObjectActives[i].GameObjectToModify.SetActive(!GameObjectActives[i].Active);
        }
    }
}

[System.Serializable]
public class GameObjectActive
{
    public GameObject GameObjectToModify;
    public bool Active;
}
