/*
 * Plays short stages, each built from a StageSpec around one support enemy or boss, and lets the
 * game run with Until until a condition holds or its limit runs out. Along the way it checks life
 * values, targetability, spawned objects and movement states. PlayBoss makes a boss-only stage and
 * lifts the band's invulnerability so boss damage lands. BandMisses sets every member's miss
 * chance to 100, so any later rise in an enemy's life comes from the enemies themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J35: the support enemies (hype man, manager, heckler, summoned demon) and the smoker and chain bosses.</summary>
    public class BattleBossEnemyTests : BattleTest
    {
        /// <summary>
        /// Read again on each use, so it always gives the controller's current list.
        /// </summary>
        static List<PlayerCharacter> Band => Find<PlayerCharactersController>().CurrentPlayerCharacters;

        /// <summary>
        /// Plays a stage that is only this boss's fight. The band can be hurt, as the waves before
        /// a boss leave it (only a wave's start ends the band's guard of the segment start).
        /// </summary>
        static void PlayBoss(string boss)
        {
            StageSpec spec = Spec();
            // With no waves, the stage opens on the boss fight.
            spec.Waves = new string[0][];
            spec.Boss = boss;
            Play(spec);
            Find<PlayerCharactersController>().SetPlayerSystemInvulnerable(false);
        }

        /// <summary>The band's blows all miss, so only the enemies change their life.</summary>
        static void BandMisses()
        {
            foreach (PlayerCharacter member in Band)
                member.DefaultAction.MissChance = 100f;
        }

        [Fact]
        public void HypeManWalksToItsSideHealsEveryEnemyAndMovesOnWhenHit()
        {
            StageSpec spec = Spec(BossEnemies.HypeMan, Enemies.Roadie);
            spec.EnemyHpIncrement = 1000f;
            Play(spec);
            BandMisses();
            Until(() => Foe(BossEnemies.HypeMan) != null && Foe(Enemies.Roadie) != null);
            Enemy hype = Foe(BossEnemies.HypeMan), roadie = Foe(Enemies.Roadie);
            ZombieHypeManMovement movement = (ZombieHypeManMovement)hype.DefaultAction.Movement;
            // The sign of x is -1 on the left, 1 on the right and 0 at the centre; the hype man
            // must stay on this side both after its first walk and after moving on.
            float side = System.Math.Sign(hype.transform.position.x);
            Assert.False(movement.GotToFirstPosition);
            Until(() => movement.GotToFirstPosition, 20f);
            Assert.Equal(side, System.Math.Sign(hype.transform.position.x));
            // Wounding the roadie by 100 leaves room for a heal, and the first rise must equal the
            // hype man's ActionValue to three places.
            roadie.HitPoint.CurrentLife -= 100f;
            float wounded = roadie.HitPoint.CurrentLife;
            Until(() => roadie.HitPoint.CurrentLife > wounded, 5f);
            Assert.Equal(wounded + hype.DefaultAction.ActionValue, roadie.HitPoint.CurrentLife, 3);
            Assert.True(Shown("Hype(Clone)"));
            Vector3 spot = hype.transform.position;
            // A 1-point hit is enough to start it moving within a second; it must then stop within
            // 20 at a new spot on the same side.
            hype.HitPoint.Damage(1f);
            Until(() => movement.CurrentMovementState == Movement.MovementState.Moving, 1f);
            Until(() => movement.CurrentMovementState == Movement.MovementState.Idle, 20f);
            Assert.NotEqual(spot, hype.transform.position);
            Assert.Equal(side, System.Math.Sign(hype.transform.position.x));
        }

        [Fact]
        public void ManagerThrowsFromItsRangeAtTheBand()
        {
            StageSpec spec = Spec(BossEnemies.Manager);
            spec.EnemyHpIncrement = 1000f;
            Play(spec);
            Until(() => Foe(BossEnemies.Manager) != null);
            Enemy manager = Foe(BossEnemies.Manager);
            // Any Throwable in the scene is taken as the sign that the manager has thrown.
            Until(() => Object.FindObjectOfType<Throwable>() != null, 30f);
            TargetGetter target = manager.DefaultAction.TargetSetterComponent.GetCurrentTarget();
            // This is a 2D distance, so z is ignored.
            Assert.InRange(Vector2.Distance(manager.transform.position, target.transform.position), 0f, 18f);
            float life = target.BattleCharacter.HitPoint.CurrentLife;
            Until(() => target.BattleCharacter.HitPoint.CurrentLife < life, 3f);
        }

        [Fact]
        public void HecklerBoosAMemberWithThreeDebuffsThatWearOff()
        {
            StageSpec spec = Spec(BossEnemies.Heckler);
            spec.EnemyHpIncrement = 1000f;
            Play(spec);
            // The three debuffs are checked by name: the member with Attack Speed Down must also
            // carry Damage Down and Slowed.
            Until(() => Band.Any(p => Has(p, "Attack Speed Down")), 10f);
            PlayerCharacter booed = Band.First(p => Has(p, "Attack Speed Down"));
            Assert.True(Has(booed, "Damage Down") && Has(booed, "Slowed"));
            Assert.True(Shown("You Suck Popup(Clone)"));
            // Each debuff scales its value by 0.7; speed is checked as 0.7 times the base
            // Movement.Speed.
            Assert.Equal(0.7f, booed.DefaultAction.AttackAnimationSpeedMultiplier, 3);
            Assert.Equal(0.7f, booed.DefaultAction.ActionValueMultiplier, 3);
            Assert.Equal(0.7f * booed.DefaultAction.Movement.Speed, booed.DefaultAction.Movement.CurrentSpeed, 3);
            // All three wear off together within 5, and the multipliers return to 1.
            Until(() => !Has(booed, "Attack Speed Down"), 5f);
            Assert.False(Has(booed, "Damage Down") || Has(booed, "Slowed"));
            Assert.Equal(1f, booed.DefaultAction.AttackAnimationSpeedMultiplier, 3);
            Assert.Equal(1f, booed.DefaultAction.ActionValueMultiplier, 3);
        }

        [Fact]
        public void SummonedDemonTakesOnePointAHitAndItsCharmSummonsItAgain()
        {
            Play(Spec(BossEnemies.Demon));
            Until(() => Foe(BossEnemies.Demon) != null);
            Enemy demon = Foe(BossEnemies.Demon);
            Charm charm = Find<Charm>();
            Until(() => demon.HitPoint.CurrentLife < 6f, 20f);
            // The first drop below 6 lands exactly on 5; with a maximum of 6 this is one point per
            // hit.
            Assert.Equal(5f, demon.HitPoint.CurrentLife);
            Until(() => demon.HitPoint.IsDead, 20f);
            Assert.Null(Foe(BossEnemies.Demon));
            Until(() => Foe(BossEnemies.Demon) != null, 1f);
            Enemy again = Foe(BossEnemies.Demon);
            // The charm's Demon is the very object that came back, within 1 unit of the charm and
            // with its full 6 points of life.
            Assert.Same(charm.Demon, again.gameObject);
            Assert.True(Vector2.Distance(charm.transform.position, again.transform.position) < 1f);
            Assert.Equal(6f, again.HitPoint.MaxLife);
            // The next summons replaces the dead body at once.
            Until(() => again.HitPoint.IsDead, 20f);
            Until(() => charm.Demon != again.gameObject, 1f);
            // Unity's == null is true for a destroyed object, so the old body is gone.
            Assert.True(again == null);
        }

        [Fact]
        public void SmokerHidesInSmokeThatHurtsTheBandThenThrowsAChainThatHealsIt()
        {
            PlayBoss(BossEnemies.Smoker);
            BandMisses();
            Enemy boss = Foe(BossEnemies.Smoker);
            // In smoke form the smoker cannot be targeted, and its sprite and collider are both
            // off.
            Until(() => !boss.DefaultAction.TargetGetterComponent.IsTargetable, 30f);
            Assert.False(boss.GetComponent<SpriteRenderer>().enabled || boss.Collider.enabled);
            Until(() => Shown("Ground Smoke 1"), 4f);
            float life = Band.Sum(p => p.HitPoint.CurrentLife);
            // Once Ground Smoke 1 shows, the band's summed life must fall within a second.
            Until(() => Band.Sum(p => p.HitPoint.CurrentLife) < life, 1f);
            Until(() => Foe(BossEnemies.BossChain) != null, 10f);
            Assert.True(boss.GetComponent<SpriteRenderer>().enabled && boss.Collider.enabled);
            Assert.True(boss.DefaultAction.TargetGetterComponent.IsTargetable);
            Enemy chain = Foe(BossEnemies.BossChain);
            // Until stops at the first rise, so 200 becoming 220 is one heal of 20 from the chain.
            boss.HitPoint.CurrentLife = 200f;
            Until(() => boss.HitPoint.CurrentLife > 200f, 5f);
            Assert.Equal(220f, boss.HitPoint.CurrentLife, 3);
            // Its next smoke form kills the chain.
            Until(() => !boss.DefaultAction.TargetGetterComponent.IsTargetable, 30f);
            Assert.True(chain.HitPoint.IsDead);
        }

        [Fact]
        public void SmokersDeathEndsTheFightAndKillsItsChain()
        {
            PlayBoss(BossEnemies.Smoker);
            BandMisses();
            Enemy boss = Foe(BossEnemies.Smoker);
            Until(() => Foe(BossEnemies.BossChain) != null, 40f);
            Enemy chain = Foe(BossEnemies.BossChain);
            // EventIndex is still 0 while the boss lives.
            Assert.Equal(0, EventIndex);
            // A blow equal to its current life kills the boss in one call, and the chain is
            // already dead on return.
            boss.HitPoint.Damage(boss.HitPoint.CurrentLife);
            Assert.True(boss.HitPoint.IsDead && chain.HitPoint.IsDead);
            Until(() => Shown("Move To Running"), 5f);
        }

        [Fact]
        public void ComboSmokerStartsInSmokeThenCallsJunkiesThatBlowUpHealingIt()
        {
            PlayBoss(BossEnemies.SmokerCombo);
            BandMisses();
            Enemy boss = Foe(BossEnemies.SmokerCombo);
            Assert.False(boss.DefaultAction.TargetGetterComponent.IsTargetable);
            // It opens in smoke: untargetable, with its first sprite named after the boss plus "
            // Smoke".
            Assert.Equal(BossEnemies.SmokerCombo + " Smoke", boss.GetComponent<SmokerBattleSpriteRenderController>().BattleSpriteRenderers[0].SpriteRenderer.sprite.name);
            Until(() => Foe(BossEnemies.JunkyHealer) != null, 20f);
            Assert.True(boss.DefaultAction.TargetGetterComponent.IsTargetable && boss.Collider.enabled);
            // Exactly two healers are called.
            Enemy[] junkies = Object.FindObjectsOfType<Enemy>().Where(e => e.EnemyName == BossEnemies.JunkyHealer).ToArray();
            Assert.Equal(2, junkies.Length);
            boss.HitPoint.CurrentLife = 100f;
            // A null entry is a junky that was already destroyed.
            Until(() => junkies.All(j => j == null || j.HitPoint.IsDead), 20f);
            // From 100 to 160: the two blow-ups heal 60 in all.
            Assert.Equal(160f, boss.HitPoint.CurrentLife, 3);
            Until(() => !boss.DefaultAction.TargetGetterComponent.IsTargetable, 15f);
        }

        [Fact]
        public void ChainBossLosesOnePointAHitCallsFollowersAgainAfterItsWalkAndItsDeathEndsTheFight()
        {
            PlayBoss(BossEnemies.Chain);
            Enemy boss = Foe(BossEnemies.Chain);
            ZombieBossChainSoloMovement movement = (ZombieBossChainSoloMovement)boss.DefaultAction.Movement;
            Until(() => boss.HitPoint.MaxLife > 0f, 1f);
            Assert.Equal(30f, boss.HitPoint.MaxLife);
            float last = boss.HitPoint.CurrentLife, change = 0f;
            // The lambda moves last forward at each check and stops at the first drop; the band
            // can still hit here, so a change of -1 is one point per hit.
            Until(() => { change = boss.HitPoint.CurrentLife - last; last = boss.HitPoint.CurrentLife; return change < 0f; }, 20f);
            Assert.Equal(-1f, change, 3);
            // Any heal gives 0.3, its regeneration of 0 a second too.
            BandMisses();
            Until(() => { change = boss.HitPoint.CurrentLife - last; last = boss.HitPoint.CurrentLife; return change > 0f; }, 3f);
            Assert.Equal(0.3f, change, 3);
            Until(() => Foe(Enemies.Roadie) != null && Foe(Enemies.Fan) != null, 5f);
            // CompletedMovementCount is true while the roadie and fan are up; killing both clears
            // it until the boss's next walk ends.
            Assert.True(movement.CompletedMovementCount);
            Foe(Enemies.Roadie).HitPoint.Damage(1000f);
            Foe(Enemies.Fan).HitPoint.Damage(1000f);
            Assert.False(movement.CompletedMovementCount);
            Until(() => movement.CompletedMovementCount, 40f);
            // The roadie is absent at the moment the walk ends and comes back within 3.
            Assert.Null(Foe(Enemies.Roadie));
            Until(() => Foe(Enemies.Roadie) != null, 3f);
            foreach (PlayerCharacter member in Band)
                member.DefaultAction.MissChance = 0f;
            // With misses back at 0 and 1 life left, the next hit kills the boss, and Move To
            // Running follows.
            boss.HitPoint.CurrentLife = 1f;
            Until(() => Shown("Move To Running"), 30f);
            Assert.True(boss.HitPoint.IsDead);
        }
    }
}
