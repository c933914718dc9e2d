/// <summary>
/// Told by HitPoint each time damage gets through, before the damage is modified or applied.
/// </summary>
public interface IHitPointDamageListener
{
    void HitPointDamageEffect();
}
