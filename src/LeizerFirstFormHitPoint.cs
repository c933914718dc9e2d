/// <summary>
/// Boss life with two one-time life-fraction thresholds checked after each Damage: one sets the
/// laser-line flag, the other makes the boss invulnerable and disables its action and movement.
/// </summary>
public class LeizerFirstFormHitPoint : BossEnemyHitPoint
{
    public bool ActivatedLaserLineSkill;
    public bool EndedInGameEvent;

    public float ActivateLaserLineSkillThreshHold;
    public float EndGameEventThreshold;

    public InGameEvent InGameEvent;


    public override void Damage(float value)
    {
        base.Damage(value);
        CheckIfLaserLineSkill();
        CheckIfEndInGameEvent();
    }

    private void CheckIfEndInGameEvent()
    {
        // Thresholds are fractions of MaxLife: 0.3 triggers at or below 30% life.
        if ((CurrentLife / MaxLife) <= EndGameEventThreshold && !EndedInGameEvent)
        {
            SetInvulnerable(true);
            DefaultAction.Disable();
            DefaultAction.Movement.DisableMovement();
            EndedInGameEvent = true;
        }
    }

    private void CheckIfLaserLineSkill()
    {
        if ((CurrentLife / MaxLife) <= ActivateLaserLineSkillThreshHold && !ActivatedLaserLineSkill)
        {
            ActivatedLaserLineSkill = true;
        }
    }
}
