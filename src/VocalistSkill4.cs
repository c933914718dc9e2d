/*
 * On the delayed effect, each current player character gets a barrier object and the invulnerable
 * buff. Encores are turned off for this skill, so its cooldown is never set to zero by an encore.
 */
using System.Collections.Generic;
using UnityEngine;

public class VocalistSkill4 : VocalistSkill
{
    public GameObject Barrier;

    #region External Effect

    public InvulnerableExternalEffect InvulnerableExternalEffect;

    #endregion

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        List<PlayerCharacter> currentPlayerCharacters = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            BattleSpriteRendererController battleSpriteRendererController = currentPlayerCharacters[i].BattleSpriteRendererController;

            // The barrier attaches to the last sprite renderer in the array and is centred on it,
            // so the array must not be empty.
            GameObject parent = battleSpriteRendererController
                .BattleSpriteRenderers[battleSpriteRendererController.BattleSpriteRenderers.Length - 1].gameObject;

            GameObject barrier = Instantiate(Barrier, Vector2.zero, Quaternion.identity);

            barrier.transform.SetParent(parent.transform);
            barrier.transform.localPosition = Vector2.zero;
            currentPlayerCharacters[i].ExternalEffectsController.AddBuff(InvulnerableExternalEffect);
        }
    }

    protected override bool IsEncore()
    {
        return false;
    }
}
