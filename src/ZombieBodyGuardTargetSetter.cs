/// <summary>
/// Character-type targeting that also resets BodyGuardDefaultAction.HitCount to zero after every
/// new-target search.
/// </summary>
public class ZombieBodyGuardTargetSetter : CharacterTypeTargetSetter
{
    public BodyGuardDefaultAction BodyGuardDefaultAction;

    public override void GetNewTarget()
    {
        base.GetNewTarget();
        BodyGuardDefaultAction.HitCount = 0;
    }
}
