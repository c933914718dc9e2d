/// <summary>
/// Enemy life whose Damage override passes straight to the inherited damage handling.
/// </summary>
public class LeizerSecondFormHitPoint : EnemyHitPoint
{
    const float factor = 0.25f;

    public int Count;

    public override void Damage(float value)
    {
        base.Damage(value);
    }
}
