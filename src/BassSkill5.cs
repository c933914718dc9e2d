/*
 * Activate locks the character's facing, spawns a tornado as a child of the character and makes
 * the character skill-invulnerable. It also starts a repeating damage coroutine. DelayedEffect
 * undoes the facing lock and the invulnerability and stops the damage. EndEffect destroys the
 * tornado and stops the coroutine too. The coroutine reference is stored so both of those methods
 * can stop the same instance. While the coroutine runs, every tick box-casts around the character
 * and applies skill damage to each hit that carries an EnemyHitPoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BassSkill5 : PlayerSkill
{
    private const float delay = 0.2f;

    public Vector2 Size;
    public float yOffset;
    public GameObject TornadoGameObject;

    /// <summary>
    /// Holds the running coroutine so DelayedEffect and EndEffect can stop it, since it loops
    /// forever on its own.
    /// </summary>
    private IEnumerator currentWhirlwindCoroutine;
    private GameObject currentTornadoGameObject;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(GetOrigin(), Size);
    }

    public override void Activate()
    {
        base.Activate();
        BattleCharacter.DefaultAction.Movement.isDirectionDisabled = true;
        InstantiateTornadoGameObject();
        BattleCharacter.HitPoint.SetSkillInvulnerable(true);

        currentWhirlwindCoroutine = WhirlWindCoroutine();
        StartCoroutine(currentWhirlwindCoroutine);
    }

    private void InstantiateTornadoGameObject()
    {
        currentTornadoGameObject = Instantiate(TornadoGameObject, Vector3.zero, Quaternion.identity);
        currentTornadoGameObject.transform.SetParent(BattleCharacter.transform);
        // A zero local position keeps the tornado centred on the character as it moves.
        currentTornadoGameObject.transform.localPosition = Vector2.zero;
    }

    public override void OnBattleSegmentCutScene()
    {
        base.OnBattleSegmentCutScene();
    }

    public override void EndEffect()
    {
        base.EndEffect();
        Destroy(currentTornadoGameObject);
        StopCoroutine(currentWhirlwindCoroutine);
    }

    private IEnumerator WhirlWindCoroutine()
    {
        // The first damage tick comes after 0.2 × 2.5 = 0.5 seconds; later ticks come every 0.2
        // seconds.
        yield return new WaitForSeconds(delay * 2.5f);
        while (true)
        {
            DamageFromRadius();
            yield return new WaitForSeconds(delay);
        }
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();
        BattleCharacter.DefaultAction.Movement.isDirectionDisabled = false;
        BattleCharacter.HitPoint.SetSkillInvulnerable(false);
        StopCoroutine(currentWhirlwindCoroutine);
    }

    private void DamageFromRadius()
    {
        // Damage is recomputed each tick, so a change in ActionValue during the whirlwind takes
        // effect on the next tick.
        float damage = Value * BattleCharacter.DefaultAction.ActionValue;
        RaycastHit2D[] hit = Physics2D.BoxCastAll(GetOrigin(), Size, 0f, Vector2.zero, 0f, TargetLayerMask);
        for (int i = 0; i < hit.Length; i++)
        {
            // Colliders on the target mask without an EnemyHitPoint are skipped rather than
            // damaged.
            EnemyHitPoint hitPoint = hit[i].collider.GetComponent<EnemyHitPoint>();
            if (hitPoint != null)
            {
                hitPoint.SkillDamage(damage);
            }
        }
    }

    public Vector2 GetOrigin()
    {
        // Unlike BassSkill3, the box is centred on the character's position, offset upward by
        // yOffset.
        return new Vector2(BattleCharacter.transform.position.x, BattleCharacter.transform.position.y + yOffset);
    }
}
