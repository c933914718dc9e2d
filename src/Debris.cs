/*
 * Runner obstacle that reacts when it hits a character in its own lane. It plays the base effect
 * sound, spawns an explosion at its position, and damages every current player character by a
 * share of their maximum life.
 */
using System.Collections.Generic;
using UnityEngine;

public class Debris : RunnerSpawn 
{
     public GameObject Explosion;

    protected override void Effect(Collider2D other)
    {
        base.Effect(other);

        Instantiate(Explosion, transform.position, Quaternion.identity);

        DamageCharacters();
    }

    private void DamageCharacters()
    {
        List<PlayerCharacter> currentPlayerCharacters = RunnerSpawnController.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;
 
        for (int i = 0; i < currentPlayerCharacters.Count; i ++)
        {
            HitPoint hitPoint = currentPlayerCharacters[i].HitPoint;

            // Damage scales with each character's own maximum: MaxLife 200 with Value 0.1 gives 20
            // damage.
            float damage = hitPoint.MaxLife * Value;

            hitPoint.Damage(damage);        
        }
    }
}
