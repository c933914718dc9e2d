/*
 * A boss smoke-form attack. Activation hides the boss and takes it out of play, then runs the
 * dashes one after another: each shows a warning first, then damages its area repeatedly for the
 * length of the ground-smoke animation. After the last dash and a one-second pause, the sprite is
 * shown again and the chained EnemySkill is activated. smokeFormDashIndex is the shared cursor
 * that tells ContinuousDamage and Damage which dash is current, so it changes only between dashes.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SmokeFormDash2
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public GameObject GroundSmoke;
    public GameObject Warning;
    public GameObject DashAnimation;
}

public class SmokeForm2 : EnemySkill
{
    private const float damageDelay = 0.2f;
    private const float dashDuration = 0.5f;
    private const float offset = 5f;
    private const float delay = 2.67f;
    public SmokeFormDash2[] SmokeFormDashes2;
    public SmokerBattleSpriteRenderController SmokerBattleSpriteRenderController;
    public EnemySkill EnemySkill;
    public AnimationClip GroundSmokeAnimationClip;
    public AnimationClip DashAnimationClip;
    public Vector2 Size;
    protected int smokeFormDashIndex;
    /// <summary>
    /// The position the delayed effect moves the boss to.
    /// </summary>
    private readonly Vector2 endPosition = new Vector2(0, -8);

    private void OnDrawGizmos()
    {
        for (int i = 0; i < this.SmokeFormDashes2.Length; i++)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(this.SmokeFormDashes2[i].Warning.transform.position, this.Size);
        }
    }

    protected virtual void Start()
    {
        this.SmokerBattleSpriteRenderController.ToSmokeForm();
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        this.BattleCharacter.transform.position = this.endPosition;
    }

    /// <summary>
    /// Each dash is awaited to completion before the index moves on, so dashes never overlap.
    /// </summary>
    private IEnumerator DashCoroutine()
    {
        this.smokeFormDashIndex = 0;

        while (this.smokeFormDashIndex < this.SmokeFormDashes2.Length)
        {
            this.PlayAudioClip();
            yield return this.StartCoroutine(this.ContinuousDamage());
            this.smokeFormDashIndex++;
        }

        yield return new WaitForSeconds(1);

        this.BattleCharacter.GetComponent<SpriteRenderer>().enabled = true;
        this.EnemySkill.Activate();
    }

    public override void Activate()
    {
        base.Activate();

        // Hiding the sprite, disabling the collider and making the boss untargetable keep it out
        // of play until the dashes finish.
        this.BattleCharacter.GetComponent<SpriteRenderer>().enabled = false;
        this.BattleCharacter.Collider.enabled = false;
        this.BattleCharacter.DefaultAction.Disable();
        this.BattleCharacter.DefaultAction.Movement.DisableMovement();
        this.BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable = false;

        this.StartCoroutine(this.DashCoroutine());
    }

    private IEnumerator ContinuousDamage()
    {
        if (this.smokeFormDashIndex > this.SmokeFormDashes2.Length)
        {
            this.smokeFormDashIndex = this.SmokeFormDashes2.Length - 1;
        }

        SmokeFormDash2 smokeFormDash = this.SmokeFormDashes2[this.smokeFormDashIndex];

        smokeFormDash.Warning.SetActive(true);

        yield return new WaitForSeconds(delay);

        smokeFormDash.Warning.SetActive(false);
        this.SmokeFormDashes2[this.smokeFormDashIndex].DashAnimation.SetActive(true);

        yield return new WaitForSeconds(DashAnimationClip.length);

        // Damage ticks every 0.2 s for the length of the ground-smoke clip, so a 1 s clip gives
        // about five or six ticks.
        float duration = GroundSmokeAnimationClip.length;
        float startTime = Time.time;
        this.SmokeFormDashes2[this.smokeFormDashIndex].GroundSmoke.SetActive(true);

        while (Time.time < startTime + duration)
        {
            this.Damage();
            yield return new WaitForSeconds(SmokeForm2.damageDelay);
        }
    }

    private void Damage()
    {
        RaycastHit2D[] hits = Physics2D.BoxCastAll(
    this.SmokeFormDashes2[this.smokeFormDashIndex].Warning.transform.position,
    this.Size,
    0f,
    Vector2.zero,
    0,
    this.TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            // Only hits positioned above the warning's y minus 5 count; a warning at y 2 accepts
            // hits above -3.
            if (hits[i].transform.position.y > this.SmokeFormDashes2[this.smokeFormDashIndex].Warning.transform.position.y - SmokeForm2.offset)
            {
                HitPoint target = hits[i].collider.GetComponent<HitPoint>();
                target.Damage(this.Value);
            }
        }
    }
}
