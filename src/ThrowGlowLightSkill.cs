/*
 * When the delayed effect fires, throws one glow-light projectile at each current player from the
 * configured launch point. Each projectile is initialized with the skill's Value, its target and
 * the boss as source. With no players, nothing is thrown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThrowGlowLightSkill : EnemySkill
{
    public GlowLightProjectile GlowLightPrefab;
    public GameObject ProjectileInstantationPosition;

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        List<PlayerCharacter> players = this.BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < players.Count; i++)
        {
            this.InstantiateGlowLights(players[i].DefaultAction.TargetGetterComponent);
        }
    }

    private void InstantiateGlowLights(TargetGetter target)
    {
        GlowLightProjectile projectile = Instantiate(this.GlowLightPrefab, this.ProjectileInstantationPosition.transform.position, Quaternion.identity);
        projectile.Initialize(this.Value, target, this.BattleCharacter);
    }
}
