/*
 * A boss chain-throw skill that works in two steps. Activate spawns an explosion effect, makes the
 * boss untargetable, zeroes its movement direction and shows the combined boss-and-chain object.
 * The delayed effect hides that object and restores the boss's collider, targeting, default action
 * and movement. It then spawns a separate chain enemy at the combined object's position, sharing
 * the boss's architect, spawn controller and movement direction and referring back to the boss's
 * action and hit points.
 */
using UnityEngine;

public class SmokerThrowChainEnemySkill : EnemySkill
{
    public GameObject JunkyExplosion;
    public GameObject BossChainCombined;
    public GameObject BossChainPrefab;
    public GameObject BossChainInstance;

    public override void Activate()
    {
        base.Activate();
        Instantiate(this.JunkyExplosion, this.transform.position, Quaternion.identity);
        this.BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = false;
        this.SetDirection();
        this.BossChainCombined.SetActive(true);
    }

    private void SetDirection()
    {
        this.BattleCharacter.DefaultAction.Movement.SetDirection(Vector2.zero);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        this.BattleCharacter.DefaultAction.TargetSetterComponent.Enable(true);
        this.BattleCharacter.DefaultAction.TargetSetterComponent.GetNewTarget();
        this.BattleCharacter.DefaultAction.Enabled();
        this.BossChainCombined.SetActive(false);

        this.BattleCharacter.Collider.enabled = true;
        this.BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = true;
        this.BattleCharacter.DefaultAction.Movement.ForceEnableMovement();
        this.InstantiateBossChain();
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }

    /// <summary>
    /// Unity's equality check treats a destroyed chain as null, so this does nothing once the chain
    /// is gone.
    /// </summary>
    public void KillChain()
    {
        if (this.BossChainInstance != null)
        {
            this.BossChainInstance.GetComponent<HitPoint>().SetDie();
        }
    }

    private void InstantiateBossChain()
    {
        this.BossChainInstance = Instantiate(this.BossChainPrefab, this.BossChainCombined.transform.position, Quaternion.identity);

        BattleCharacter battleCharacter = this.BossChainInstance.GetComponent<BattleCharacter>();
        battleCharacter.BattleArchitect = this.BattleCharacter.BattleArchitect;
        // Copies the boss's current movement so the chain starts heading the same way.
        battleCharacter.DefaultAction.Movement.CopyDirection(this.BattleCharacter.DefaultAction.Movement);
        (battleCharacter.HitPoint as EnemyHitPoint).SpawnController = (this.BattleCharacter.HitPoint as EnemyHitPoint).SpawnController;
        (battleCharacter.HitPoint as BossChainComboHitpoint).BossSmokerDefaultAction = this.BattleCharacter.DefaultAction as BossSmokerDefaultAction;
        // Gives the chain's heal skill the boss's HitPoint as its reference.
        battleCharacter.GetComponent<ZombieBossChainMovement>().ZombieBossChainHealSkill.ZombieBossSmokerHitPoint = this.BattleCharacter.HitPoint;
        this.BossChainCombined.SetActive(false);
        this.BattleCharacter.DefaultAction.TargetSetterComponent.Enable(true);
        battleCharacter.Initialize();
    }
}
