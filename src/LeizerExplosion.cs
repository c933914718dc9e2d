/*
 * A delayed area blast. On Awake it waits three seconds, then hits every collider on
 * CharacterLayerMask inside a box raised by YOffset, dealing damage equal to each target's full
 * MaxLife. The editor gizmo draws the same box.
 */
using System.Collections;
using UnityEngine;

public class LeizerExplosion : MonoBehaviour
{
    public float YOffset;
    private const float delay = 3f;
    public Vector2 AreaOfEffect;
    public LayerMask CharacterLayerMask;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(new Vector2(this.transform.position.x, this.transform.position.y + this.YOffset), this.AreaOfEffect);
    }

    /// <summary>
    /// Awake runs only once per object, so re-enabling the object does not restart the countdown by
    /// itself.
    /// </summary>
    private void Awake()
    {
        this.ExplosionCoroutineCaller();
    }

    public void ExplosionCoroutineCaller()
    {
        this.StartCoroutine(this.ExplosionCoroutine());
    }

    private IEnumerator ExplosionCoroutine()
    {
        yield return new WaitForSeconds(delay);
        this.Damage();
    }

    private void Damage()
    {
        // Because the cast distance is zero, it only returns colliders already overlapping the
        // box.
        RaycastHit2D[] hits = Physics2D.BoxCastAll(
            new Vector2(this.transform.position.x, this.transform.position.y + this.YOffset),
            this.AreaOfEffect,
            0f,
            Vector2.zero,
            0,
            this.CharacterLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            CharacterHitPoint target = hits[i].collider.GetComponent<CharacterHitPoint>();

            if (target != null)
            {
                target.Damage(target.MaxLife);
            }
        }
    }
}
