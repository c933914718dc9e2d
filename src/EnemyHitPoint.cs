/*
 * Computes an enemy's life from a base value chosen by district, plus a saved increment and the
 * gauntlet multiplier, and reports its death to the spawn controller that created it. DJ skill
 * damage takes its own path with its own death step.
 */
using UnityEngine;

public class EnemyHitPoint : HitPoint
{
    public float[] BaseEnemyHitPointsPerDistrict;
    public int DjSkillIncrement = 5;
    public EnemySpawnController SpawnController;
    public Enemy Enemy;

    public override void Initialize(int level)
    {
        // Must run before base.Initialize, whose GetCurrentLife starts from BaseLife.
        InitializeBaseHitPoint();
        base.Initialize(level);
    }

    private void InitializeBaseHitPoint()
    {
        if (BaseEnemyHitPointsPerDistrict.Length == 0)
        {
            return;
        }

        // DistrictNumber is 1-based: district 2 reads element 1, so the array needs an entry for
        // every district used.
        BaseLife = BaseEnemyHitPointsPerDistrict[Enemy.BattleArchitect.StageController.DistrictNumber - 1];
    }

    public override void SetDie()
    {
        if (IsDead)
        {
            return;
        }

        base.SetDie();
        SpawnController.SetSpawnDied(Enemy);
    }

    public virtual void DjSkillDamage(float value)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null.
        if (this == null)
            return;

        // Raw value, without GetModifiedDamage or damage listeners.
        InitializeHurt(value, 1);
        SetLifeGuage();
        // Unlike Damage, this skips the invulnerability checks.
        CheckForDeathFromSkillDamage();
        LifeGuageAnimationCaller();
    }

    public override void GetCurrentLife()
    {
        base.GetCurrentLife();
        // A missing key reads as 0.
        float currenHitpointIncrement = PlayerPrefs.GetFloat("Enemy Hp Increment");

        CurrentLife += currenHitpointIncrement;
        CheckGauntlet();
    }

    public void CheckGauntlet()
    {
        var gauntlet = ((BattleArchitect)Architect.Instance).Gauntlet;

        if (gauntlet.IsEnabled)
        {
            // Life 200 with multiplier 0.5 gains 100.
            var gauntletBonus = CurrentLife * gauntlet.GetMultiplier();

            CurrentLife += gauntletBonus;
        }
    }

    public virtual void SkillDamage(float value)
    {
        // base makes this a direct call to HitPoint.Damage, so subclass overrides of Damage do not
        // run.
        base.Damage(value);
    }

    void CheckForDeathFromSkillDamage()
    {
        if (CurrentLife <= 0)
        {
            CurrentLife = 0;
            DjSkillSetDie();
        }
    }

    public virtual void DjSkillSetDie()
    {
        if (IsDead)
        {
            return;
        }

        base.SetDie();
        // The parameterless report passes no enemy, so EnemySpawnController's kill counts, DJ
        // points and gauntlet score are not updated.
        SpawnController.SetSpawnDied();
    }
}
