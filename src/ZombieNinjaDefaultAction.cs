/*
 * Ranged enemy that throws a projectile and becomes untargetable while it moves. Update watches
 * the movement state. On entering Moving, it sends the ninja to a random full-screen position,
 * tints it half-transparent black and clears IsTargetable. On reaching Idle, it restores white and
 * targetability. The IsInvicible flag makes each switch happen once per state change. When a stun
 * ends, the ninja is set moving.
 */
using UnityEngine;

public class ZombieNinjaDefaultAction : RangeDefautAction {
    public TargetSetter TargetSetter;
    public GameObject CurrentBulletPrefab;
    public GameObject BulletInstantiationPosition;
    public GameObject ShurikenAnimation;
    private bool IsInvicible;

    public override void PerformAction()
    {
        base.PerformAction();

        // The shuriken animation is shown even when the base returned early because there was no
        // target or it was out of range.
        ShurikenAnimation.gameObject.SetActive(true);
    }

    protected override void Update()
    {
        base.Update();

        if (!IsInvicible && Movement.CurrentMovementState == Movement.MovementState.Moving)
        {
            SetInvicible();
        }
        if (IsInvicible && Movement.CurrentMovementState == Movement.MovementState.Idle)
        {
            SetTargetable();
        }
    }

    public override void OnEndStun()
    {
        base.OnEndStun();

        Movement.SetMoving();
    }
    protected override void ActionEffect() {
        base.ActionEffect();
        InstantiateProjectile();
    }

    public void InstantiateProjectile() {
        Projectile projectile = Instantiate(CurrentBulletPrefab, BulletInstantiationPosition.transform.position, Quaternion.identity).GetComponent<Projectile>();

        projectile.Damage = GetMultipliedActionValue();
        projectile.Target = TargetSetterComponent.GetCurrentTarget();
        projectile.Source = BattleCharacter;
    }

    void SetInvicible()
    {
        (Movement as RangeMovement).GoToRandomFullScreenPosition();
        BattleCharacter.BattleSpriteRendererController.SetColor(new Color(0, 0, 0, 0.5f));
        BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = false;
        IsInvicible = true;
    }

    void SetTargetable()
    {
        BattleCharacter.BattleSpriteRendererController.SetColor(Color.white);
        BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = true;
        IsInvicible = false;
    }
}
