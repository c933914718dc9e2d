/// <summary>
/// Accumulates its percentage only; both overrides pass straight through to ItemEffectGetter.
/// </summary>
public class DamageIncreaseEffectGetter : ItemEffectGetter
{
    public override void AddValuePercentage(float value)
    {
        base.AddValuePercentage(value);
    }

    protected override void Effect(float value)
    {
        base.Effect(value);
    }
}
