/// <summary>
/// Player targeting that, after the base target check, always calls MoveToTargetCaller with the
/// passed target.
/// </summary>
public class PlayerRangeTargetSetter : PlayerTargetSetter
{
    public override void InitializeHasTarget(TargetGetter target)
    {
        base.InitializeHasTarget(target);

        BattleCharacter.DefaultAction.Movement.MoveToTargetCaller(target);
    }
}
