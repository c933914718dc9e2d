using System.Collections.Generic;

/// <summary>
/// Boss skill that, once its timer is started, activates again every Cooldown seconds while the
/// boss lives, and hits every current player for Value when the skill animation ends.
/// </summary>
public class GuettaSkill1 : EnemySkill
{
    public void TimerCaller()
    {
        CooldownCaller();
    }

    public override void CooldownPassedEndAction()
    {
        base.CooldownPassedEndAction();

        if (BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        // A stunned boss skips this turn; the timer runs on.
        if (BattleCharacter.Stunned)
        {
            CooldownCaller();
            return;
        }

        // Activate starts the next cooldown itself.
        Activate();
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        if (BattleCharacter.HitPoint.IsDead)
        {
            return;
        }

        List<PlayerCharacter> players = BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < players.Count; i++)
        {
            players[i].HitPoint.Damage(Value, BattleCharacter.DefaultAction.TargetGetterComponent);
        }
    }
}
