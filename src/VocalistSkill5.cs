/*
 * Activation starts a coroutine that, after 3 seconds, sets Time.timeScale to 0 and spawns the
 * sandman animation at the origin. The delayed effect adds the sleep debuff to every object tagged
 * Enemy.
 */
using System.Collections;
using UnityEngine;

public class VocalistSkill5 : VocalistSkill
{
    private const float delay = 3f;

    public StunExternalEffect SleepExternalEffect;
    public GameObject SandManAnimation;

    public override void Activate()
    {
        base.Activate();

        StartCoroutine(TimeScaleCoroutine());
    }

    private IEnumerator TimeScaleCoroutine()
    {
        yield return new WaitForSeconds(delay);

        Time.timeScale = 0;
        Instantiate(SandManAnimation, Vector2.zero, Quaternion.identity);
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            // Every Enemy-tagged object must carry a BattleCharacter.
            BattleCharacter battleCharacter = enemies[i].GetComponent<BattleCharacter>();

            battleCharacter.ExternalEffectsController.AddDebuff(SleepExternalEffect);
        }
    }
}
