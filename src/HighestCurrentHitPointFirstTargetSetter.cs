/*
 * Enemy targeting that aims at the targetable player character with the most current life,
 * choosing again on each search.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighestCurrentHitPointFirstTargetSetter : EnemyTargetSetter
{
    protected override void Update()
    {
        base.Update();
    }

    public override void InitializeHasTarget(TargetGetter target)
    {
        base.InitializeHasTarget(target);
    }

    public override void GetNewTarget()
    {
        base.GetNewTarget();

        List<PlayerCharacter> playerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;
        TargetGetter targetPlayerCharacter = GetTargetPlayerCharacter(playerCharacters);
        // When base.GetNewTarget has started its cooldown, a null result here clears Target
        // without starting another search at once.
        InitializeHasTarget(targetPlayerCharacter);
    }

    /// <summary>
    /// Picks the highest CurrentLife among targetable characters, and a tie keeps the earlier one.
    /// An empty list gives null, and so does a list with no targetable character.
    /// </summary>
    private TargetGetter GetTargetPlayerCharacter(List<PlayerCharacter> playerCharacters)
    {
        if (playerCharacters.Count == 0)
        {
            return null;
        }

        // Seeds with the first character even if it is untargetable; the check below swaps that
        // seed for the first targetable one it meets.
        PlayerCharacter characterWithHighestHp = playerCharacters[0];
        for (int i = 0; i < playerCharacters.Count; i++)
        {
            if(!playerCharacters[i].DefaultAction.TargetGetterComponent.IsTargetable)
            {
                continue;
            }

            // Example: lives [50 untargetable, 30, 80, 80] pick 30 at index 1, then 80 at index 2,
            // and keep it at index 3 because 80 is not below 80.
            if(!characterWithHighestHp.DefaultAction.TargetGetterComponent.IsTargetable || characterWithHighestHp.HitPoint.CurrentLife < playerCharacters[i].HitPoint.CurrentLife)
            {
                characterWithHighestHp = playerCharacters[i];
            }
        }

        if(!characterWithHighestHp.DefaultAction.TargetGetterComponent.IsTargetable)
        {
            return null;
        }

        return characterWithHighestHp.DefaultAction.TargetGetterComponent;
    }
}
