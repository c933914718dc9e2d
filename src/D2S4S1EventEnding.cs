/// <summary>
/// Makes the bass character invulnerable and scales each groupie from the bass's action value:
/// attack is 1.25 times that value, life is 5 times it, and the cooldown is the same. With an
/// action value of 8, each groupie gets attack 10 and life 40.
/// </summary>
public class D2S4S1EventEnding : EventAction
{
    private const float multiplier = 5f;
    private const float attackMultiplier = 1.25f;

    public DefaultAction BassDefaultAction;
    public DefaultAction[] GroupiesDefaultActions;

    public override void EventEndingAction()
    {
        this.BassDefaultAction.BattleCharacter.HitPoint.SetInvulnerable(true);

        for (int i = 0;  i < GroupiesDefaultActions.Length; i++)
        {
            GroupiesDefaultActions[i].SetActionValue(this.BassDefaultAction.ActionValue*attackMultiplier);
            GroupiesDefaultActions[i].SetCooldown(this.BassDefaultAction.Cooldown);
            GroupiesDefaultActions[i].BattleCharacter.HitPoint.SetLife(this.BassDefaultAction.ActionValue * multiplier);
        }
    }
}
