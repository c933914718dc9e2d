using UnityEngine;

/// <summary>
/// The bullet the lead guitarist fires during skill 2. Besides its target it also hits every other
/// character on the source's target layers within Radius of the impact.
/// </summary>
public class LeadGuitaristSkill2Projectile : Projectile
{
    public float Radius;

    protected override void DamageTarget(TargetGetter target)
    {
        base.DamageTarget(target);

        // Without a source there are no target layers to splash onto.
        if (Source == null)
        {
            return;
        }

        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0, Source.DefaultAction.TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            TargetGetter other = hits[i].collider.GetComponent<TargetGetter>();

            if (other != null && other != target)
            {
                base.DamageTarget(other);
            }
        }
    }
}
