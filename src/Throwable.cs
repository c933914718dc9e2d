using System.Collections;
using UnityEngine;

/// <summary>
/// Object thrown in an arc to a position. On landing it damages every HitPoint on TargetLayerMask
/// within Radius, spawns its effects, plays its sound and is destroyed.
/// </summary>
public class Throwable : MonoBehaviour
{
    public TargetGetter Thrower;
    public LayerMask TargetLayerMask;
    public float Damage;
    public SpriteRenderer SpriteRenderer;
    public float ThrowDuration;
    public float ArcHeight;
    public float Radius;
    public GameObject[] Effects;
    public AudioClip AudioClip;

    public void ThrowCaller(Vector2 targetPosition)
    {
        StartCoroutine(ThrowCoroutine(targetPosition));
    }

    /// <summary>
    /// Moves in a straight line over ThrowDuration while rising and falling by ArcHeight at the
    /// midpoint, then lands exactly on the position.
    /// </summary>
    private IEnumerator ThrowCoroutine(Vector2 targetPosition)
    {
        // It no longer follows the spawn point once thrown.
        transform.SetParent(null);

        Vector2 startPosition = transform.position;
        float startTime = Time.time;

        while (Time.time < startTime + ThrowDuration)
        {
            float timeStep = (Time.time - startTime) / ThrowDuration;
            Vector2 position = Vector2.Lerp(startPosition, targetPosition, timeStep);
            transform.position = new Vector2(position.x, position.y + (ArcHeight * 4 * timeStep * (1 - timeStep)));
            yield return null;
        }

        transform.position = targetPosition;
        ReachEndPositionEffect();
    }

    protected virtual void ReachEndPositionEffect()
    {
        DamageArea();
        InstantiateEffects();
        PlaySoundEffect();

        Destroy(gameObject);
    }

    protected void InstantiateEffects()
    {
        for (int i = 0; i < Effects.Length; i++)
        {
            Instantiate(Effects[i], transform.position, Quaternion.identity);
        }
    }

    protected void PlaySoundEffect()
    {
        if (AudioClip != null)
        {
            (Architect.Instance as BattleArchitect).SoundEffectsController.PlaySoundEffect(AudioClip);
        }
    }

    protected void DamageArea()
    {
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, Radius, Vector2.zero, 0, TargetLayerMask);

        for (int i = 0; i < hits.Length; i++)
        {
            HitPoint hitPoint = hits[i].collider.GetComponent<HitPoint>();

            if (hitPoint != null)
            {
                DamageTarget(hitPoint);
            }
        }
    }

    protected virtual void DamageTarget(HitPoint hitPoint)
    {
        hitPoint.Damage(Damage, Thrower);
    }
}
