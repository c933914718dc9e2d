/*
 * Base target selection. Start either searches or, with OverrideTargeting, adopts the assigned
 * Target. Update searches again when Target is missing or untargetable. GetNewTarget here only
 * opens a one-second cooldown and marks a search in progress; derived classes do the search after
 * it. InitializeHasTarget accepts a target in the target layer, moves toward it and ends the
 * search.
 */
using System.Collections;
using UnityEngine;

public class TargetSetter : MonoBehaviour
{
    private const float getTargetDelay = 1;

    public bool Enabled = true;
    public bool CanGetNewTarget = true;
    public TargetGetter Target;
    public BattleCharacter BattleCharacter;
    public bool OverrideTargeting;
    public bool IsCooldownGetTarget;
    public bool CanChangeOnMeleeAttack;

    protected bool isGettingTarget;

    protected virtual void Start()
    {
        if (!OverrideTargeting)
        {
            GetNewTarget();
        }
        else
        {
            InitializeHasTarget(Target);
        }
    }

    protected virtual void Update()
    {
        // isGettingTarget stays true until a target is accepted, so Update will not start
        // overlapping searches meanwhile.
        if (isGettingTarget || !Enabled || OverrideTargeting || IsCooldownGetTarget)
        {
            return;
        }

        if (Target == null)
        {
            GetNewTarget();
        }
        else if (!Target.IsTargetable)
        {
            GetNewTarget();
        }
    }

    public void Enable(bool isEnabled)
    {
        // Enabled gates GetNewTarget and InitializeHasTarget, while enabled stops Unity calling
        // Update.
        Enabled = isEnabled;
        enabled = isEnabled;
    }

    public virtual void GetNewTarget()
    {
        if (!Enabled || !CanGetNewTarget)
        {
            return;
        }

        StartCoroutine(GetTargetCooldownCoroutine());

        IsCooldownGetTarget = true;
        isGettingTarget = true;
    }

    private IEnumerator GetTargetCooldownCoroutine()
    {
        yield return new WaitForSeconds(getTargetDelay);
        IsCooldownGetTarget = false;
    }

    public virtual TargetGetter GetCurrentTarget()
    {
        return Target;
    }

    public void SetCurrentTarget(TargetGetter target)
    {
        Target = target;
    }

    public void InitializeMeleeTarget(TargetGetter target)
    {
        if (!CanChangeOnMeleeAttack)
        {
            return;
        }
        
        InitializeHasTarget(target);
    }

    public virtual void InitializeHasTarget(TargetGetter target)
    {
        if (!Enabled)
        {
            return;
        }

        if (target == null)
        {
            Target = null;

            // A null arriving during the cooldown only clears Target, which keeps a search that
            // ends here from calling itself again at once.
            if (!IsCooldownGetTarget)
            {
                GetNewTarget();
            }

            return;
        }

        // Example: mask 0b0100 (layer 2) OR a target on layer 2 stays 0b0100 and passes; a target
        // on layer 3 gives 0b1100 and is refused.
        LayerMask otherHitLayer = BattleCharacter.DefaultAction.TargetLayerMask | (1 << target.gameObject.layer);
        if ((int)BattleCharacter.DefaultAction.TargetLayerMask != otherHitLayer.value)
        {
            return;
        }

        Target = target;
        MoveToTarget(target);

        isGettingTarget = false;
    }

    protected virtual void MoveToTarget(TargetGetter target)
    {
        BattleCharacter.DefaultAction.Movement.MoveToTargetCaller(target);
    }

    public virtual void InitializeDeathOfTarget()
    {
        Target = null;
        GetNewTarget();
    }
}
