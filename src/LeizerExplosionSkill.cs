/*
 * Activates every configured explosion object when the skill activates; an empty array does
 * nothing.
 */
using UnityEngine;

public class LeizerExplosionSkill : EnemySkill
{
    public GameObject[] Explosions;

    public override void Activate()
    {
        base.Activate();

        for (int i = 0; i < this.Explosions.Length; i++)
        {
            this.Explosions[i].gameObject.SetActive(true);
        }
    }
}
