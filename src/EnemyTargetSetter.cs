/*
 * Enemy targeting on top of TargetSetter. A once-per-second loop retries the search while the
 * character is alive and has no Target. A collider staying in its trigger can become the Target
 * while it has none. No target is accepted once no players remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTargetSetter : TargetSetter
{
    protected override void Start()
    {
        base.Start();

        StartCoroutine(GetTargetWhenNullCoroutine());
    }

    private IEnumerator GetTargetWhenNullCoroutine()
    {
        while (true)
        {
            if (Target == null && !BattleCharacter.HitPoint.IsDead)
            {
                GetNewTarget();
            }

            yield return new WaitForSeconds(1);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(Target == null && Enabled)
        {
            // A collider without a TargetGetter passes null, which the base treats as clearing
            // Target and searching again unless its cooldown is running.
            InitializeHasTarget(other.GetComponent<TargetGetter>());
        }
    }

    public override TargetGetter GetCurrentTarget()
    {
        return base.GetCurrentTarget();
    }

    public override void InitializeHasTarget(TargetGetter target)
    {
        if (!BattleCharacter.BattleArchitect.PlayerCharactersController.HasPlayers())
        {
            return;
        }

        base.InitializeHasTarget(target);
    }
}
