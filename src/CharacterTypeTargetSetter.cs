/*
 * Enemy targeting by a priority list of character types. Each search tries the first type, then
 * the next, until a current player character of some type is accepted as Target. IncrementTarget
 * rotates the list so the next type leads, then searches again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterTypeTargetSetter : EnemyTargetSetter
{
    public List<PlayerCharacter.CharacterType> TargetsByCharacterType;

    public override void GetNewTarget()
    {
        base.GetNewTarget();

        for (int i = 0; Target == null && i < TargetsByCharacterType.Count; i++)
        {
            LoopThroughCurrentPlayerCharacters(TargetsByCharacterType[i]);
        }
    }

    private void LoopThroughCurrentPlayerCharacters(PlayerCharacter.CharacterType characterType)
    {
        for (int i = 0; i < BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharacter character = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters[i];
            // Every match is passed in turn, so with two players of this type the later one in
            // CurrentPlayerCharacters ends as Target.
            if (character.CurrentCharacterType == characterType)
            {
                InitializeHasTarget(character.DefaultAction.TargetGetterComponent);
            }
        }
    }

    public void IncrementTarget()
    {
        PlayerCharacter.CharacterType characterType;
        // Rotates the list, so [A, B, C] becomes [B, C, A]; an empty list throws here.
        characterType = TargetsByCharacterType[0];
        TargetsByCharacterType.Add(characterType);
        TargetsByCharacterType.RemoveAt(0);
        Target = null;
        GetNewTarget();
    }
}
