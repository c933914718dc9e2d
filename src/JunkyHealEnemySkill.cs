/*
 * Summons healer minions around the boss. Activation makes the boss targetable and collidable
 * again, then creates one copy of the healer prefab for each entry in InstantiationPositions.
 * Before each copy is made, the prefab's own BattleCharacter gets the boss's BattleArchitect and a
 * target pointing at the boss, so the copy starts from those values. The delayed effect switches
 * the boss's default action, movement and targeting back on, then calls SmokeFormTimerCaller on
 * the combo default action.
 */
using UnityEngine;

public class JunkyHealEnemySkill : EnemySkill
{
    private const float movementDelay = 8f;
    public Vector2[] InstantiationPositions;
    public GameObject ZombieJunkyHealer;
    public BossSmokerComboDefaultAction BossSmokerComboDefaultAction;
    public SmokeForm2 SmokeForm;

    public override void Activate()
    {
        base.Activate();
        this.BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = true;
        this.BattleCharacter.Collider.enabled = true;

        this.InstantiateJunkies();
    }

    public override void EndEffect()
    {
        base.EndEffect();
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        this.BattleCharacter.DefaultAction.Enabled();
        this.BattleCharacter.DefaultAction.Movement.ForceEnableMovement();
        this.BattleCharacter.DefaultAction.TargetSetterComponent.Enable(true);
        this.BattleCharacter.DefaultAction.TargetSetterComponent.GetNewTarget();
        this.BossSmokerComboDefaultAction.SmokeFormTimerCaller();
    }

    private void InstantiateJunkies()
    {
        for (int i = 0; i < this.InstantiationPositions.Length; i++)
        {
            InstantiateJunky(i);
        }
    }

    private void InstantiateJunky(int index)
    {
        BattleCharacter junkyBattleCharacter = this.ZombieJunkyHealer.GetComponent<BattleCharacter>();
        junkyBattleCharacter.BattleArchitect = this.BattleCharacter.BattleArchitect;
        junkyBattleCharacter.DefaultAction.TargetSetterComponent.Target = this.BattleCharacter.DefaultAction.TargetGetterComponent;

        GameObject zombieJunky = Instantiate(this.ZombieJunkyHealer, GetModifiedPosition(this.InstantiationPositions[index]), Quaternion.identity);
        zombieJunky.GetComponent<BattleCharacter>().Initialize();
    }

    private Vector2 GetModifiedPosition(Vector2 offset)
    {
        // Offsets are measured from the boss's position at spawn time: a boss at (4, -2) with
        // offset (3, 1) gives (7, -1).
        return new Vector2(this.transform.position.x + offset.x, this.transform.position.y + offset.y);
    }
}
