/*
 * Vocalist targeting aims at damaged player characters. Each one found is passed in order, so the
 * last one accepted becomes Target, and movement is sent toward each.
 */
using System.Collections.Generic;

public class VocalistTargetSetter : PlayerRangeTargetSetter
{
    public override void GetNewTarget()
    {
        if (CanAutoAttack())
        {
            return;
        }

        List<PlayerCharacter> playerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < playerCharacters.Count; i++)
        {
            if (playerCharacters[i].HitPoint.IsDamaged())
            {
                InitializeHasTarget(playerCharacters[i].DefaultAction.TargetGetterComponent);
            }
        }
    }
}
