/*
 * On the delayed effect, gives each current player character the action value buff and spawns the
 * prefab under the character's Animator object.
 */
using System.Collections.Generic;
using UnityEngine;

public class VocalistSkill3 : VocalistSkill
{
    public ActionValueIncreaseExternalEffect ActionValueIncreaseExternalEffect;
    public GameObject SymphonyOfDestructionPrefab;

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        List<PlayerCharacter> currentPlayerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].ExternalEffectsController.AddBuff(ActionValueIncreaseExternalEffect);
            InstantiateAnimation(currentPlayerCharacters[i].Animator.gameObject);
        }
    }

    private void InstantiateAnimation(GameObject parent)
    {
        GameObject animation = Instantiate(SymphonyOfDestructionPrefab, Vector2.zero, Quaternion.identity);
        animation.transform.SetParent(parent.transform);

        // Local position and scale are reset after parenting, so the animation sits at the
        // animator's origin at unit scale, whatever the parent's transform is.
        animation.transform.localPosition = Vector2.zero;
        animation.transform.localScale = Vector3.one;
    }
}
