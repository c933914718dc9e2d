/*
 * On the delayed effect, heals each current player character by the caster's action value times
 * Value, using the vocalist default action's heal animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class VocalistSkill1 : VocalistSkill
{
    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        List<PlayerCharacter> currentPlayerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].HitPoint.Heal(BattleCharacter.DefaultAction.ActionValue * Value,
                ((VocalistDefaultAction)BattleCharacter.DefaultAction).HealAnimation);
        }
    }
}
