/*
 * Drives a teleport-and-shoot loop together with a TeleportSkill. When this skill's delayed effect
 * runs and the game is not over, it starts the TeleportSkill, whose own delayed effect calls
 * IncrementTeleportCount back here. Once the count reaches its limit, Activate runs one second
 * later and shows the teleport particle. Half a second after that the boss moves to a random point
 * at one of the far side edges. After 1.33 seconds one bullet is fired at each current player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MajorLeizer2LaserSkill : EnemySkill
{
    private const float teleportDelay = 0.5f;
    private const float xPosition = 30f;
    private const float spawnBulletsDelay = 1.33f;
    public GameObject TeleportParticle;
    public GameObject SpawnPosition;
    public Projectile Bullet;
    public TeleportSkill TeleportSkill;
    private int teleportCount;
    /// <summary>
    /// Because the limit is 1, every call to IncrementTeleportCount resets the count and schedules
    /// Activate.
    /// </summary>
    private int maxTeleportCount = 1;

    public void IncrementTeleportCount()
    {
        this.teleportCount++;

        if (this.teleportCount == this.maxTeleportCount)
        {
            this.teleportCount = 0;
            this.StartCoroutine(this.ActivateCoroutine());
        }
    }

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        bool isGameOver = (Architect.Instance as BattleArchitect).GameOverController.IsGameOver;

        if (!isGameOver)
        {
            this.TeleportSkill.Activate();
        }
    }

    public void SpawnBullets()
    {
        List<PlayerCharacter> players = this.BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        for (int i = 0; i < players.Count; i++)
        {
            Projectile projectile = Instantiate(this.Bullet, this.SpawnPosition.transform.position, Quaternion.identity);
            projectile.Target = players[i].DefaultAction.TargetGetterComponent;
            projectile.Source = this.BattleCharacter;
        }
    }

    private IEnumerator SpawnBulletsCoroutine()
    {
        yield return new WaitForSeconds(MajorLeizer2LaserSkill.spawnBulletsDelay);

        this.SpawnBullets();
    }

    private IEnumerator ActivateCoroutine()
    {
        yield return new WaitForSeconds(1f);

        this.Activate();
    }

    public override void Activate()
    {
        base.Activate();
        this.StartCoroutine(this.SpawnBulletsCoroutine());
        this.TeleportParticle.SetActive(true);
        this.StartCoroutine(this.Teleport());
    }

    public TargetGetter GetTarget()
    {
        return this.BattleCharacter.BattleArchitect.PlayerCharactersController.GetRandomCharacter().DefaultAction.TargetGetterComponent;
    }

    private IEnumerator Teleport()
    {
        yield return new WaitForSeconds(teleportDelay);

        // x is +30 or -30, chosen by a random sign, and y is drawn from -20 to 7. The boss's
        // direction is then forced to zero.
        this.BattleCharacter.transform.position = new Vector2(xPosition * MathUtilities.GetRandomSign(), UnityEngine.Random.Range(-20f, 7f));
        this.BattleCharacter.DefaultAction.Movement.ForceSetDirection(Vector2.zero);
    }
}
