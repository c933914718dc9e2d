/*
 * For each entry, moves the target GameObject onto a named layer and gives it a new tag when the
 * ending runs.
 */
using UnityEngine;

public class ChangeLayerTagEventAction : EventAction
{
    public GameObjectLayerTag[] GameObjectLayerTags;

    public override void EventEndingAction()
    {
        for (int i = 0; i < GameObjectLayerTags.Length; i++)
        {
            // NameToLayer returns -1 for a name not defined in the project's layers, so
            // LayerMaskName must match an existing layer.
            GameObjectLayerTags[i].GameObjectToModify.layer = LayerMask.NameToLayer(GameObjectLayerTags[i].LayerMaskName);
            // Assigning a tag not defined in the Tag Manager throws, which stops the remaining
            // entries.
            GameObjectLayerTags[i].GameObjectToModify.tag = GameObjectLayerTags[i].Tag;
        }
    }
}

[System.Serializable]
public class GameObjectLayerTag
{
    public string Tag;
    public string LayerMaskName;
    public GameObject GameObjectToModify;
}
