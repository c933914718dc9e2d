/*
 * Runner pickup that reacts when it hits a character in its own lane. It plays the base effect
 * sound and heals every current player character by Value times that character's maximum life,
 * passing HealEffect to each heal.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealingRunnerSpawn : RunnerSpawn 
{
    public GameObject HealEffect;

    protected override void Effect(Collider2D other)
    {
        base.Effect(other);

        HealCharacters();
    }

    private void HealCharacters()
    {
        List<PlayerCharacter> currentPlayerCharacters = RunnerSpawnController.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < currentPlayerCharacters.Count; i++)
        {
            HitPoint hitPoint = currentPlayerCharacters[i].HitPoint;

            // MaxLife 150 with Value 0.2 heals 30.
            float healAmount = hitPoint.MaxLife * Value;

            hitPoint.Heal(healAmount, HealEffect);
        }
    }
}
