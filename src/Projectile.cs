using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bullet that flies to its target's center. On arrival it damages the target and puts its
/// external effects on it, unless the shot was rolled as a miss, and then it is destroyed.
/// </summary>
public class Projectile : MonoBehaviour
{
    /// <summary>
    /// Distance at which the bullet counts as arrived.
    /// </summary>
    private const float hitDistance = 0.1f;

    public float Speed;
    public float Damage;
    public TargetGetter Target;
    public BattleCharacter Source;
    public bool IsCritical;
    public bool HasMissed;
    public List<ExternalEffect> ExternalEffects = new List<ExternalEffect>();

    public void Initialize(float damage, TargetGetter target, BattleCharacter source)
    {
        Damage = damage;
        Target = target;
        Source = source;
    }

    protected virtual void Update()
    {
        // A target that is gone leaves nothing to hit.
        if (Target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector2 targetPosition = Target.GetCenterPosition();
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, Speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, targetPosition) <= hitDistance)
        {
            ReachTarget();
        }
    }

    protected virtual void ReachTarget()
    {
        if (HasMissed)
        {
            InstantiateMissEffect();
        }
        else
        {
            DamageTarget(Target);
            AddExternalEffects(Target);
        }

        Destroy(gameObject);
    }

    protected virtual void DamageTarget(TargetGetter target)
    {
        HitPoint hitPoint = target.BattleCharacter.HitPoint;

        if (Source != null)
        {
            hitPoint.Damage(Damage, Source.DefaultAction.TargetGetterComponent);
        }
        else
        {
            hitPoint.Damage(Damage);
        }
    }

    private void AddExternalEffects(TargetGetter target)
    {
        for (int i = 0; i < ExternalEffects.Count; i++)
        {
            target.BattleCharacter.ExternalEffectsController.AddDebuff(ExternalEffects[i]);
        }
    }

    private void InstantiateMissEffect()
    {
        // Same miss effect the source's DefaultAction shows for a melee miss.
        if (Source != null)
        {
            Instantiate(Source.HitPoint.EvasionIncreaseEffectGetter.MissedEffectPrefab, Target.transform.position, Quaternion.identity);
        }
    }
}
