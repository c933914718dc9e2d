/*
 * A burn DJ skill that, for each enemy, spawns a hit animation at the enemy's last sprite renderer
 * before damaging it, and then puts it to sleep. Once every enemy has been handled, it shakes the
 * camera.
 */
using UnityEngine;

public class ChainSmokerDjSkill : SteveAokiDjSkill
{
    private const float delay = 0.1f;
    private const int shakeCount = 10;

    public GameObject HitAnimation;
    public CameraController CameraController;
    public SleepExternalEffect SleepExternalEffect;

    public override void Effect(float percentage)
    {
        base.Effect(percentage);

        // This runs after base.Effect has applied EnemyEffect to every tagged enemy, so the shake
        // (10 shakes, 0.1 s delay) comes after all the damage.
        CameraController.Shake(shakeCount, delay);
    }

    protected override void EnemyEffect(Enemy currentEnemyComponent, float percentage)
    {
        // The last renderer in the enemy's array is used as the spawn point.
        GameObject enemyHandSprite = currentEnemyComponent.BattleSpriteRendererController.BattleSpriteRenderers[currentEnemyComponent.BattleSpriteRendererController.BattleSpriteRenderers.Length - 1].gameObject;
        GameObject hitAnimation = Instantiate(HitAnimation, enemyHandSprite.transform.position, Quaternion.identity);
        // The sorting order is one above the enemy's sorting group, so the hit animation draws
        // over the enemy.
        hitAnimation.GetComponent<SpriteRenderer>().sortingOrder = currentEnemyComponent.DefaultAction.Movement.SortingGroup.sortingOrder + 1;

        base.EnemyEffect(currentEnemyComponent, percentage);

        currentEnemyComponent.ExternalEffectsController.AddDebuff(SleepExternalEffect);
    }
}
