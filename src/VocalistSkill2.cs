/*
 * Activation does the work rather than the delayed effect. For each current player character it
 * clears all debuffs, adds the movement speed buff and spawns a lithium effect at the character's
 * position. The effect is parented to the character after it is placed, so it follows the
 * character from there.
 */
using System.Collections.Generic;
using UnityEngine;

public class VocalistSkill2 : VocalistSkill
{
    #region External Effect

    public MovementSpeedIncreaseExternalEffect MovementSpeedIncreaseExternalEffect;

    #endregion
    public GameObject LithiumEffect;

    public override void Activate()
    {
        base.Activate();

        List<PlayerCharacter> currentPlayerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].ExternalEffectsController.RemoveAllDebuffs();

            currentPlayerCharacters[i].ExternalEffectsController.AddBuff(MovementSpeedIncreaseExternalEffect);
            InstantiateEffect(currentPlayerCharacters[i].gameObject);
        }
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }

    private void InstantiateEffect(GameObject player)
    {
        GameObject lithiumEffect = Instantiate(LithiumEffect, player.transform.position, Quaternion.identity);
        lithiumEffect.transform.SetParent(player.transform);
    }
}
