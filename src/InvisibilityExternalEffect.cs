using UnityEngine;

/// <summary>
/// Buff that makes the character untargetable and draws it half transparent until the effect ends.
/// </summary>
public class InvisibilityExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        BattleCharacter battleCharacter = ExternalEffectsController.BattleCharacter;
        battleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = false;
        battleCharacter.BattleSpriteRendererController.SetColor(new Color(0, 0, 0, 0.5f));
    }

    public override void EndEffect()
    {
        BattleCharacter battleCharacter = ExternalEffectsController.BattleCharacter;
        // Death also makes a character untargetable, so a dead one is left that way.
        if (!battleCharacter.HitPoint.IsDead)
        {
            battleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = true;
        }
        battleCharacter.BattleSpriteRendererController.SetColor(Color.white);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
