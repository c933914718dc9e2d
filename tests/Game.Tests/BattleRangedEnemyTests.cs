/*
 * Each test spawns one ranged enemy kind with extra hit points, then polls the running scene to
 * watch one of its skills play out from start to end. Checks compare band lives, miss chances,
 * targetability, sprite alpha and positions against expected numbers. Damage is always measured as
 * a snapshot taken before the skill minus the life read afterwards. Each Until waits on a scene
 * condition before state is read, so the order of the waits is what ties each assertion to a phase
 * of the skill.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J35: the thrower, ninja, tesla coil, laser and DJ enemy kinds and their skills.</summary>
    public class BattleRangedEnemyTests : BattleTest
    {
        /// <summary>
        /// Re-read from the controller on every access, so members removed from the controller drop
        /// out; the Major test relies on this when it counts survivors.
        /// </summary>
        static List<PlayerCharacter> Band => Find<PlayerCharactersController>().CurrentPlayerCharacters;

        /// <summary>
        /// A snapshot of each current member's life, used as the "before" side of a damage check;
        /// indexing it with a member that joined later would throw.
        /// </summary>
        static Dictionary<PlayerCharacter, float> Lives() => Band.ToDictionary(p => p, p => p.HitPoint.CurrentLife);

        /// <summary>Whether a member's body (5 by 7, its feet at its position) overlaps the box.</summary>
        static bool InBox(BattleCharacter member, Vector2 center, Vector2 size)
        {
            // The body's centre sits 3.5 above the feet, half of its 7-unit height.
            Vector2 body = (Vector2)member.transform.position + new Vector2(0f, 3.5f);
            // Two boxes overlap when the centres are closer than the sum of the half sizes on both
            // axes. For the tesla box of 20 by 14, that means an x gap under 10 + 2.5 = 12.5 and a
            // y gap under 7 + 3.5 = 10.5. The comparison is strict, so boxes that only touch do
            // not count.
            return Mathf.Abs(body.x - center.x) < size.x / 2f + 2.5f && Mathf.Abs(body.y - center.y) < size.y / 2f + 3.5f;
        }

        /// <summary>
        /// The first battle sprite renderer is treated as the body, whose alpha the ninja test
        /// reads.
        /// </summary>
        static SpriteRenderer Body(Enemy enemy) => enemy.BattleSpriteRendererController.BattleSpriteRenderers[0].SpriteRenderer;

        /// <summary>
        /// The raised hit point increment, 2000 by default, keeps the foe alive long enough to use
        /// its skill. The method waits up to 5 s for the foe to appear, then returns it by name.
        /// </summary>
        static Enemy Arrive(string kind, float hpIncrement = 2000f)
        {
            StageSpec spec = Spec(kind);
            spec.EnemyHpIncrement = hpIncrement;
            Play(spec);
            Until(() => Foe(kind) != null, 5f);
            return Foe(kind);
        }

        [Fact]
        public void ArsonistsMolotovBurnsWhereItLandsInTicksUntilItsDurationEnds()
        {
            Arrive(RangedEnemies.Arsonist);
            // A molotov whose sprite alpha has reached zero is taken as having landed; the landing
            // time is read right after this.
            Until(() => Find<Molotov>() != null && Find<Molotov>().SpriteRenderer.color.a == 0f);
            Molotov molotov = Find<Molotov>();
            float landed = Time.time;
            // 20 / 2 / 4 works out to 2.5 damage per tick.
            Assert.Equal(20f / 2f / 4f, molotov.Damage, 3);
            Assert.True(Shown("Fire(Clone)"));
            Dictionary<PlayerCharacter, float> before = Lives();
            // Picks the member standing within 1 unit of the landing spot; First throws if nobody
            // is there.
            PlayerCharacter burnt = Band.First(p => Vector2.Distance(p.transform.position, molotov.transform.position) < 1f);
            Until(() => molotov == null, 3f);
            // The fire has to last between 2 and 2.3 s after landing. Its damage has to be at
            // least 7.5, which is three ticks of 2.5.
            Assert.InRange(Time.time - landed, 2f, 2.3f);
            Assert.True(before[burnt] - burnt.HitPoint.CurrentLife >= 7.5f);
        }

        [Fact]
        public void RaversGlowLightSplashesAndBlindsUntilTheBlindWearsOff()
        {
            Arrive(RangedEnemies.Raver);
            // Miss chances are recorded before any glow light exists, so the later checks can
            // measure exactly what the blind added.
            Dictionary<PlayerCharacter, float> miss = Band.ToDictionary(p => p, p => p.DefaultAction.MissChance);
            Until(() => Find<GlowLight>() != null);
            GlowLight glowLight = Find<GlowLight>();
            Until(() => glowLight == null, 2f);
            // At least one member must be blind once the light is gone; First throws otherwise.
            PlayerCharacter blind = Band.First(p => Has(p, "Blind"));
            Assert.Equal(miss[blind] + 50f, blind.DefaultAction.MissChance);
            Assert.True(blind.HitPoint.CurrentLife < blind.HitPoint.MaxLife);
            // Once the blind is gone, the miss chance must return to the exact recorded value, not
            // merely drop back.
            Until(() => !Has(blind, "Blind"), 3.5f);
            Assert.Equal(miss[blind], blind.DefaultAction.MissChance);
        }

        [Fact]
        public void NinjaCannotBeHitWhileItDartsAboutAndThrowsShurikensOnceItStops()
        {
            Enemy ninja = Arrive(RangedEnemies.Ninja);
            // The ninja is untargetable only while it darts, with its movement state Moving and
            // its body at half alpha.
            Until(() => !ninja.DefaultAction.TargetGetterComponent.IsTargetable, 3f);
            Assert.Equal(Movement.MovementState.Moving, ninja.DefaultAction.Movement.CurrentMovementState);
            Assert.Equal(0.5f, Body(ninja).color.a);
            float life = ninja.HitPoint.CurrentLife;
            // A direct 10 damage while untargetable must leave its life unchanged.
            ninja.HitPoint.Damage(10f);
            Assert.Equal(life, ninja.HitPoint.CurrentLife);
            Until(() => ninja.DefaultAction.TargetGetterComponent.IsTargetable, 20f);
            Assert.Equal(1f, Body(ninja).color.a);
            Until(() => Shown("Shuriken Throw"), 10f);
            // Only projectiles whose source is this ninja count, so shots from other enemies are
            // ignored.
            Until(() => Object.FindObjectsOfType<Projectile>().Any(p => p.Source == ninja), 1f);
            Projectile shuriken = Object.FindObjectsOfType<Projectile>().First(p => p.Source == ninja);
            HitPoint target = shuriken.Target.BattleCharacter.HitPoint;
            float before = target.CurrentLife;
            Until(() => shuriken == null, 2f);
            // 8 damage, with a small tolerance for float rounding.
            Assert.True(before - target.CurrentLife >= 8f - 0.01f);
        }

        [Fact]
        public void TeslaCoilDropsInAndShocksEveryoneInItsBoxWhileItDischarges()
        {
            Enemy coil = Arrive(RangedEnemies.TeslaCoil);
            // Waits for the coil to settle within 0.001 of its drop point before its action
            // starts.
            Until(() => Vector2.Distance(coil.transform.position, new Vector2(-20f, -11f)) < 0.001f, 3f);
            Until(() => coil.DefaultAction.IsPerformingAction, 5f);
            Dictionary<PlayerCharacter, float> before = Lives();
            // The vocalist's default action is stopped before any life changes are measured; the
            // damage ranges below assume it stays off.
            Member(Vocalist).DefaultAction.Disable();
            // The discharge comes at the end of the clip and lasts 1.5 s, a shock every 0.1 s.
            Until(() => Band.Any(p => p.HitPoint.CurrentLife < before[p]), 3f);
            // 1.6 s covers the whole 1.5 s discharge after the first shock is seen.
            Wait(1.6f);
            Vector2 box = (Vector2)coil.transform.position + new Vector2(0f, 3f);
            PlayerCharacter[] shocked = Band.Where(p => InBox(p, box, new Vector2(20f, 14f))).ToArray();
            Assert.NotEmpty(shocked);
            // 1.5 s at one shock every 0.1 s is 15 shocks of 2. The range of 14 to 16 shocks
            // allows one shock either way from frame timing.
            Assert.All(shocked, p => Assert.InRange(before[p] - p.HitPoint.CurrentLife, 2f * 14, 2f * 16));
            Dictionary<PlayerCharacter, float> after = Lives();
            // A further second with no life change shows the discharge has stopped and nothing
            // else is hitting the band.
            Wait(1f);
            Assert.All(Band, p => Assert.Equal(after[p], p.HitPoint.CurrentLife));
        }

        [Fact]
        public void MajorsExplosionsKillEveryoneInTheirAreaThreeSecondsAfterTheyGoOff()
        {
            Enemy major = Arrive(RangedEnemies.Major);
            // Waits for all three explosions to exist while the major is still flagged as
            // performing its skill.
            Until(() => Object.FindObjectsOfType<LeizerExplosion>().Length == 3, 8f);
            Assert.True(major.Animator.GetBool("Performing Skill"));
            LeizerExplosion[] explosions = Object.FindObjectsOfType<LeizerExplosion>();
            // At 2.9 s all four members are alive. Another 0.2 s carries the check past the 3 s
            // mark.
            Wait(2.9f);
            Assert.Equal(4, Band.Count);
            Wait(0.2f);
            // The scene is searched for player characters rather than Band, because dead members
            // leave Band. Each explosion's area is centred 3 above its position.
            PlayerCharacter[] caught = Object.FindObjectsOfType<PlayerCharacter>()
                .Where(p => explosions.Any(e => InBox(p, (Vector2)e.transform.position + new Vector2(0f, 3f), e.AreaOfEffect))).ToArray();
            Assert.NotEmpty(caught);
            Assert.All(caught, p => Assert.True(p.HitPoint.IsDead));
            // Exactly the caught members are gone from the band.
            Assert.Equal(4 - caught.Length, Band.Count);
        }

        [Fact]
        public void LaserMajorsSpinningLineTakesHalfALifeWhileTheMajorCannotBeHurt()
        {
            Enemy major = Arrive(RangedEnemies.LaserMajor);
            // Uses the laser line of the first LaserLineSkill under the major.
            LaserLine line = major.gameObject.GetComponentsInChildren<LaserLineSkill>()[0].LaserLine;
            Dictionary<PlayerCharacter, float> before = Lives();
            Until(() => line.gameObject.activeSelf, 10f);
            Assert.True(major.HitPoint.IsInvulnerable);
            Wait(0.5f);
            // The z component of the quaternion is nonzero once the line has turned, and it reads
            // 0 again after the line goes out.
            Assert.NotEqual(0f, line.transform.rotation.z);
            // At least one member must lose at least 10 plus half its max life.
            Assert.Contains(Band, p => before[p] - p.HitPoint.CurrentLife >= 10f + p.HitPoint.MaxLife * 0.5f);
            Until(() => !line.gameObject.activeSelf, 2f);
            Assert.Equal(0f, line.transform.rotation.z);
            // The major stays invulnerable briefly after the line goes out, then becomes hurtable
            // within 1.5 s.
            Assert.True(major.HitPoint.IsInvulnerable);
            Until(() => !major.HitPoint.IsInvulnerable, 1.5f);
        }

        [Fact]
        public void WarpMajorWarpsBesideAMemberEveryThirdHitThenShootsTheBandFromAnEdge()
        {
            Enemy major = Arrive(RangedEnemies.WarpMajor);
            Until(() => major.CurrentSkill is TeleportSkill, 30f);
            // The major cannot be debuffed while it teleports. Member positions are recorded
            // during that window.
            Assert.False(major.ExternalEffectsController.CanDebuffed);
            Dictionary<PlayerCharacter, Vector2> spots = Band.ToDictionary(p => p, p => (Vector2)p.transform.position);
            Until(() => major.ExternalEffectsController.CanDebuffed, 1f);
            Vector2 landed = major.transform.position;
            // The landing spot is 10 units from some member, towards the middle. For example, a
            // member at x = -25 gives a landing x of -15, and one at x = 25 gives 15.
            Assert.Contains(Band, p => Vector2.Distance(landed, spots[p] + new Vector2(spots[p].x < 0 ? 10f : -10f, 0f)) < 0.01f);
            Until(() => major.CurrentSkill is MajorLeizer2LaserSkill, 3f);
            Member(Vocalist).DefaultAction.Disable();
            // The major fires one projectile per band member, from x = ±30.
            Until(() => Object.FindObjectsOfType<Projectile>().Count(p => p.Source == major) == Band.Count, 2f);
            Dictionary<PlayerCharacter, float> before = Lives();
            Assert.Equal(30f, Mathf.Abs(major.transform.position.x));
            Until(() => !Object.FindObjectsOfType<Projectile>().Any(p => p.Source == major), 2f);
            // Every member must take at least 12 once all of the major's projectiles are gone.
            Assert.All(Band, p => Assert.True(before[p] - p.HitPoint.CurrentLife >= 12f - 0.01f));
        }

        [Fact]
        public void WarpMajorsLaserRowFiresOneColumnThatHitsForHalfALifeAndGoesOut()
        {
            Enemy major = Arrive(RangedEnemies.WarpMajor);
            // The laser columns come from the first HorizontalLaser under the major.
            Laser[] columns = major.gameObject.GetComponentsInChildren<HorizontalLaser>()[0].LaserChildren;
            Dictionary<PlayerCharacter, float> before = Lives();
            Until(() => columns.Any(c => c.gameObject.activeSelf), 10f);
            // Only one column fires at a time; its damage is checked 0.1 s later.
            Assert.Single(columns, c => c.gameObject.activeSelf);
            Laser fired = columns.First(c => c.gameObject.activeSelf);
            Wait(0.1f);
            Assert.Contains(Band, p => before[p] - p.HitPoint.CurrentLife >= 10f + p.HitPoint.MaxLife * 0.5f);
            Until(() => !fired.gameObject.activeSelf, 1.5f);
        }

        [Fact]
        public void SuperstarLeavesItsBoothAndDropsTheBassOnTheWholeBandEveryCooldown()
        {
            Enemy star = Arrive(RangedEnemies.Superstar);
            D1S5EventEnding3 wake = star.GetComponent<D1S5EventEnding3>();
            GameObject booth = wake.DjController;
            // The superstar starts inside its booth: the booth is active, its collider is off and
            // it is not yet tagged Enemy.
            Assert.True(booth.activeSelf && !star.Collider.enabled && star.tag != "Enemy");
            Until(() => star.CompareTag("Enemy"), 4f);
            Assert.False(booth.activeSelf);
            Assert.True(star.Collider.enabled && star.DefaultAction.TargetSetterComponent.enabled);
            // Waking swaps the boss animator to a controller named after this enemy kind.
            Assert.Equal(RangedEnemies.Superstar, wake.BossAnimator.runtimeAnimatorController.name);
            Member(Vocalist).DefaultAction.Disable();
            // Two rounds show the drop repeats on its cooldown. Each round waits for GuettaSkill1,
            // snapshots lives, then waits for the skill to end.
            for (int drop = 0; drop < 2; drop++)
            {
                Until(() => star.CurrentSkill is GuettaSkill1, 7f);
                Dictionary<PlayerCharacter, float> before = Lives();
                Until(() => star.CurrentSkill == null, 1f);
                Assert.All(Band, p => Assert.True(before[p] - p.HitPoint.CurrentLife >= 8f - 0.01f));
            }
        }

        [Fact]
        public void SuperstarThrowsAGlowStickAtEachMemberThatBlindsItForAWhile()
        {
            Enemy star = Arrive(RangedEnemies.Superstar);
            Dictionary<PlayerCharacter, float> miss = Band.ToDictionary(p => p, p => p.DefaultAction.MissChance);
            // Four glow sticks, one for each member of a full band, must appear and then all be
            // gone.
            Until(() => Object.FindObjectsOfType<GlowLightProjectile>().Length == 4, 6f);
            Until(() => Object.FindObjectsOfType<GlowLightProjectile>().Length == 0, 2f);
            Assert.All(Band, p => Assert.True(Has(p, "Blind") && p.DefaultAction.MissChance == miss[p] + 50f));
            // Every member's blind must clear within 3.5 s, restoring its exact miss chance.
            Until(() => Band.All(p => !Has(p, "Blind")), 3.5f);
            Assert.All(Band, p => Assert.Equal(miss[p], p.DefaultAction.MissChance));
        }
    }
}
