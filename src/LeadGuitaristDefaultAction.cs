/*
 * Ranged attack that fires a projectile from BulletInstantiationPosition at the current target.
 * PerformAction first turns the sprite toward the target, then hands off to the range checks. When
 * the effect fires, the projectile copies the external effects, damage, target, source and the
 * last miss roll, and may then turn critical. ResetProjectile puts DefaultBulletPrefab back as the
 * current prefab.
 */
using UnityEngine;

public class LeadGuitaristDefaultAction : RangeDefautAction {

    public GameObject CurrentBulletPrefab;
    public GameObject DefaultBulletPrefab;
    public GameObject BulletInstantiationPosition;

    public float CritChance;
    public float CritMultiplier;

    private bool hasMissed;

    public override void PerformAction()
    {
        Movement.SetSprite(TargetSetterComponent.GetCurrentTarget().transform.position);
        base.PerformAction();
    }

    protected override void ActionEffect()
    {
        base.ActionEffect();
        InstantiateProjectile();
    }
    public override bool HasMissed()
    {
        // The integer upper bound is exclusive, so rolls run from 1 to 99. With MissChance 10,
        // rolls 1 through 10 miss. The result is kept so the next projectile carries it.
        hasMissed = Random.Range(1, 100) <= MissChance ? true : false;
        return hasMissed;
    }

    protected override void InitializeHasMissed()
    {
        // The effect runs here too, so a projectile is still spawned, and its HasMissed field
        // carries the roll.
        ActionEffect();
    }

    void CheckCrit(Projectile projectile)
    {
        int roll = Random.Range(0, 100);

        if (roll < CritChance)
        {
            projectile.IsCritical = true;
            // If GetMultipliedActionValue returns 20 and CritMultiplier is 1.5, damage becomes 20
            // + 20 * 1.5 = 50.
            projectile.Damage += GetMultipliedActionValue() * CritMultiplier;
        }
    }

    public void ResetProjectile()
    {
        CurrentBulletPrefab = DefaultBulletPrefab;
    }

    public void InstantiateProjectile()
    {
        Projectile projectile = Instantiate(CurrentBulletPrefab, BulletInstantiationPosition.transform.position, Quaternion.identity).GetComponent<Projectile>();

        AddExternalEffects(projectile);

        projectile.Damage = GetMultipliedActionValue();
        projectile.Target = TargetSetterComponent.GetCurrentTarget();
        projectile.Source = BattleCharacter;
        projectile.HasMissed = hasMissed;

        // Runs after Damage is assigned, because the crit bonus adds to that value.
        CheckCrit(projectile);
    }
    void AddExternalEffects(Projectile projectile)
    {
        for(int i = 0; i < ExternalEffects.Count;i++)
        {
            projectile.ExternalEffects.Add(ExternalEffects[i]);
        }
    }
}
