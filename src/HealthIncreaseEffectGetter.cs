/// <summary>
/// Accumulates the fraction HitPoint.GetCurrentLife adds on top of base and equipment life.
/// </summary>
public class HealthIncreaseEffectGetter : ItemEffectGetter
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
