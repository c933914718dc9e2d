/*
 * Tests for stage hazards and timing: the three other DJ blasts, the saw, the shooting star, the
 * damage wave, the cage, the motorbikes, the infinite fan spawner and the plasma field, delay
 * events and the time scale. DJ tests go through Blast, which fills the gauge with four roadie
 * kills, fires at two bodyguards and returns the tapped power. Other tests use Quiet and Begin to
 * load a stage with no waves, boss or runner, so only the added events act. Checks compare life
 * snapshots taken by Lives or Blast before and after each effect.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// J30, J32, J35, J36: the other DJs' blasts, the saw and the shooting star, the cage and the
    /// motorbikes whose fall ends the battle, the spawner a plasma field stops, the damage and delay
    /// events, and the time scale.
    /// </summary>
    public class BattleHazardTests : BattleTest
    {
        /// <summary>
        /// The band members alive at the moment of the call.
        /// </summary>
        static List<PlayerCharacter> Band => Find<PlayerCharactersController>().CurrentPlayerCharacters;

        /// <summary>
        /// Snapshot of each member's current life, keyed by member, for comparison after a hazard
        /// strikes.
        /// </summary>
        static Dictionary<PlayerCharacter, float> Lives() => Band.ToDictionary(p => p, p => p.HitPoint.CurrentLife);

        /// <summary>
        /// Bodyguards still alive; the DJ blast tests wait until two of them are present.
        /// </summary>
        static Enemy[] Guards() => Object.FindObjectsOfType<Enemy>().Where(e => e.EnemyName == Enemies.Bodyguard && !e.HitPoint.IsDead).ToArray();

        /// <summary>A quiet stage: no waves, no boss, no runner; only the events the builder adds.</summary>
        static StageSpec Quiet(System.Action<StageSegment> events)
        {
            // Emptying waves and runner lanes leaves the added events as the only thing acting on
            // the band.
            StageSpec spec = Spec();
            spec.Waves = new string[0][];
            spec.RunnerLanes = new int[0];
            spec.ExtraEvents = events;
            return spec;
        }

        /// <summary>Loads the stage and runs until its first event starts, as the band arrives and the DJ gauge comes in.</summary>
        static void Begin(StageSpec spec)
        {
            // The stage is registered under its name with a factory and then loaded, as an
            // alternative to Play.
            UnityEngine.SceneManagement.SceneManager.RegisterScene(spec.Name, () => StageScene.Create(spec));
            Load(spec.Name);
            Until(() => Shown("DJ Gauge"), 5f);
        }

        /// <summary>
        /// With that DJ picked, four roadies fill the gauge; once two bodyguards are in, the DJ
        /// button, four taps and the wait for the blast. Returns the guards' lives just before it
        /// and the power the taps left (the power gauge's top).
        /// </summary>
        static float Blast(int dj, out Dictionary<Enemy, float> before)
        {
            // Chooses the DJ by index before the stage loads; the name label below confirms the
            // choice.
            Set(DJSkillController.CurrentDjSkillIndexTag, dj);
            StageSpec spec = Spec(Enemies.Roadie, Enemies.Roadie, Enemies.Roadie, Enemies.Roadie);
            spec.Waves = new[] { spec.Waves[0], new[] { Enemies.Bodyguard, Enemies.Bodyguard } };
            Play(spec);
            Assert.Equal(Find<DJSkillController>().DjSkills[dj].Name, Label("DJ Name"));
            // The four roadie kills fill the gauge, and the blast waits until both bodyguards are
            // on the field.
            Until(() => Pressable("DJ Skill") && Guards().Length == 2, 60f);
            Assert.Null(Player.Click("DJ Skill", 0.1f));
            for (int i = 0; i < 4; i++)
                Assert.Null(Player.Click("Tap", 0.2f));
            // Snapshotted after the taps, while time is still stopped, so the lives come from just
            // before the blast lands.
            before = Guards().ToDictionary(e => e, e => e.HitPoint.CurrentLife);
            Until(() => Time.timeScale == 1f, 6f);
            // The power gauge's top after the taps is taken as the blast power, between 0.1 and 1.
            float power = Find<DJSkillController>().DjSkillPowerGuages[0].Max;
            Assert.InRange(power, 0.1f, 1f);
            return power;
        }

        [Fact]
        public void LaserDjBlastsEveryEnemyByItsPowerAndTheLevel()
        {
            float power = Blast(StageScene.LeizerDj, out Dictionary<Enemy, float> before);
            // For example, power 0.5 at level 2 gives 200 × 0.5 × 1.2 = 120 damage to each enemy.
            float damage = 200f * power * (1f + 0.1f * PlayerPrefsConstants.GetCurrentLevel());
            Assert.All(before, e => Assert.Equal(e.Value - damage, e.Key.HitPoint.CurrentLife, 2));
            // A blast that takes exactly the life left fells the enemy.
            EnemyHitPoint guard = (EnemyHitPoint)before.Keys.First().HitPoint;
            // Dealing exactly the life that is left must kill the guard.
            guard.DjSkillDamage(guard.CurrentLife);
            Assert.True(guard.IsDead);
        }

        [Fact]
        public void InfernoDjLeavesAFloorThatBurnsEveryEnemyEachHalfSecondForTwoSeconds()
        {
            float power = Blast(StageScene.CharlotteDj, out Dictionary<Enemy, float> before);
            CharlotteDjSkill dj = (CharlotteDjSkill)Find<DJSkillController>().DjSkills[StageScene.CharlotteDj];
            // The first hit is the DJ's own damage for the tapped power.
            float hit = dj.GetDamage(power);
            Assert.All(before, e => Assert.Equal(e.Value - hit, e.Key.HitPoint.CurrentLife, 2));
            CharlotteScorchedEarth floor = Find<CharlotteScorchedEarth>();
            // The floor then burns for a quarter of that hit per second.
            Assert.Equal(hit * 0.25f, floor.DamagePerSecond, 3);
            // The band is disabled so that only the floor keeps hurting the guards.
            foreach (PlayerCharacter member in Band)
                member.DefaultAction.Disable();
            float start = Time.time;
            Until(() => floor == null, 3f);
            // The floor removes itself after about 2 s.
            Assert.InRange(Time.time - start, 2f, 2.3f);
            // Ticks at about 0, 0.53, 1.07 and 1.6 s, each a half second's burn.
            Assert.All(before, e => Assert.Equal(e.Value - hit - 4 * hit * 0.25f * 0.5f, e.Key.HitPoint.CurrentLife, 2));
        }

        [Fact]
        public void DropDjHitsAndStunsEveryEnemyForItsPowerOfSixSeconds()
        {
            float power = Blast(StageScene.ZkrillexDj, out Dictionary<Enemy, float> before);
            // The blast deals 200 × power to each enemy.
            Assert.All(before, e => Assert.Equal(e.Value - 200f * power, e.Key.HitPoint.CurrentLife, 2));
            Enemy guard = before.Keys.First();
            Assert.True(Has(guard, "Stun") && guard.Stunned);
            float start = Time.time;
            Until(() => !Has(guard, "Stun"), 7f);
            // The stun lasts 6 × power seconds: 3 s at power 0.5.
            Assert.InRange(Time.time - start, 6f * power - 0.1f, 6f * power + 0.2f);
        }

        [Fact]
        public void SawCrossesAtARandomHeightCuttingMembersAboveItsBaseUntilTheSideStageIsCleared()
        {
            Begin(Quiet(StageScene.SawEvents));
            // The vocalist is disabled so its heals cannot mask the saw's cuts.
            Member(Vocalist).DefaultAction.Disable();
            Until(() => Find<Saw>() != null, 1f);
            Saw saw = Find<Saw>();
            Dictionary<PlayerCharacter, float> before = Lives();
            Until(() => Band.Any(p => p.HitPoint.CurrentLife < before[p]), 15f);
            float line = saw.transform.position.y;
            // The saw crosses somewhere between y = -18 and y = -4.
            Assert.InRange(line, -18f, -4f);
            Assert.Equal(1f, Mathf.Abs(saw.Notifier.transform.localScale.z));
            PlayerCharacter[] cut = Band.Where(p => p.HitPoint.CurrentLife < before[p]).ToArray();
            // Each member that was cut lost exactly 30 life, and every one of them stands above
            // the saw's line.
            Assert.All(cut, p => Assert.Equal(before[p] - 30f, p.HitPoint.CurrentLife, 2));
            Assert.All(cut, p => Assert.True(p.transform.position.y > line));

            // With this flag set, the reloaded stage runs without the saw: it is not shown and
            // nobody is hurt in 7 s.
            Set(StageScene.SawDeactivateTag, 1);
            Load(TestStage);
            Until(() => Shown("DJ Gauge"), 5f);
            before = Lives();
            Wait(7f);
            Assert.False(Shown("Saw"));
            Assert.All(Band, p => Assert.Equal(before[p], p.HitPoint.CurrentLife));
        }

        [Fact]
        public void ShootingStarFallsAlongItsUpHurtingWhoeverItPassesAndGoesOutAfterFiveSeconds()
        {
            Begin(Quiet(StageScene.ShootingStarEvents));
            // The vocalist is disabled so its heals cannot hide the star's damage.
            Member(Vocalist).DefaultAction.Disable();
            Until(() => Find<ShootingStar>() != null, 1f);
            ShootingStar star = Find<ShootingStar>();
            float shown = Time.time;
            Dictionary<PlayerCharacter, float> before = Lives();
            Until(() => star.transform.position.y < -25f, 4f);
            // The star falls straight down at x = -12.
            Assert.Equal(-12f, star.transform.position.x, 2);
            foreach (PlayerCharacter member in Band)
            {
                // Members within 3.5 of its path lose 25 life; the rest lose none.
                bool inPath = Mathf.Abs(member.transform.position.x + 12f) < 3.5f;
                Assert.Equal(before[member] - (inPath ? 25f : 0f), member.HitPoint.CurrentLife, 2);
            }
            // At least one member is in the path, so the damage check above has a case.
            Assert.Contains(Band, p => Mathf.Abs(p.transform.position.x + 12f) < 3.5f);
            Until(() => star == null, 3f);
            // The star goes out about 5 s after it appeared.
            Assert.InRange(Time.time - shown, 4.9f, 5.2f);
        }

        [Fact]
        public void DamageWaveTakesAQuarterOfTheBassesLifeASecondAfterSpawningBegins()
        {
            Begin(Quiet(StageScene.DamageEvents));
            PlayerCharacter bass = Member(Bass);
            float life = bass.HitPoint.CurrentLife;
            // No damage yet at 0.9 s; by 1.2 s the bass has lost a quarter of its maximum life.
            Wait(0.9f);
            Assert.Equal(life, bass.HitPoint.CurrentLife);
            Until(() => bass.HitPoint.CurrentLife < life, 0.3f);
            Assert.Equal(life - bass.HitPoint.MaxLife * 0.25f, bass.HitPoint.CurrentLife, 2);
            // The roadie spawns afterwards, and the timer has not run out.
            Until(() => Foe(Enemies.Roadie) != null, 1f);
            Assert.NotEqual("00:00", Label("Timer"));
        }

        [Fact]
        public void BreakingTheCageEndsTheBattleWhileTheRestOfTheBandStands()
        {
            Begin(Quiet(StageScene.CageEvents));
            PlayerCharacter drummer = Member(Drummer);
            // The drummer's life belongs to the cage, whose HitPoint is a CageHitPoint.
            Assert.IsType<CageHitPoint>(drummer.HitPoint);
            Until(() => drummer.HitPoint.IsDead, 1.5f);
            // The broken cage ends the battle while the three other members are still standing,
            // and the drummer is shown as down.
            Assert.True(Find<GameOverController>().IsGameOver && Shown("Game Over"));
            Assert.Equal(3, Band.Count);
            Assert.True(Shown(drummer.GetCurrentCharacterName() + " Down"));
        }

        [Fact]
        public void DelayEventsEndAfterTheirDelayAndTheSecondWreckedMotorbikeEndsTheBattle()
        {
            Begin(Quiet(StageScene.MotorbikeEvents));
            // Sorted by name, so the first bike is the one the first delay wrecks.
            Motorbike[] bikes = Object.FindObjectsOfType<Motorbike>().OrderBy(b => b.name).ToArray();
            Assert.Equal(2, bikes.Length);
            Wait(1.9f);
            // The step is still running at 1.9 s; by 2.1 s the first bike is dead and the step has
            // ended.
            Assert.Equal(0, EventIndex);
            Until(() => bikes[0].HitPoint.IsDead, 0.2f);
            Assert.Equal(1, EventIndex);
            // One wrecked bike is not enough for game over.
            Assert.False(Find<GameOverController>().IsGameOver);
            Assert.True(bikes[0].Animator.GetBool("Dead"));
            Wait(1.9f);
            // The second delay is again about 2 s long, and the second wreck ends the battle with
            // all four members alive.
            Assert.False(bikes[1].HitPoint.IsDead);
            Until(() => bikes[1].HitPoint.IsDead, 0.2f);
            Assert.True(Find<GameOverController>().IsGameOver && Shown("Game Over"));
            Assert.Equal(4, Band.Count);
        }

        [Fact]
        public void FansKeepComingTillBothRoadiesFallThenThePlasmaFieldClearsTheFieldAndEndsTheWave()
        {
            Begin(Quiet(StageScene.PlasmaEvents));
            InfiniteEnemySpawnController fans = Find<InfiniteEnemySpawnController>();
            int most = 0;
            // Tracks the largest number of live fans at once while waiting for the plasma field to
            // appear.
            Until(() =>
            {
                most = System.Math.Max(most, Object.FindObjectsOfType<Enemy>().Count(e => e.EnemyName == Enemies.Fan && !e.HitPoint.IsDead));
                return Shown("Plasma Field(Clone)");
            }, 90f);
            // Fans kept coming, at most two at a time, until the roadies fell.
            Assert.InRange(most, 1, 2);
            Assert.Null(Foe(Enemies.Roadie));
            Assert.Equal(0, EventIndex);
            // Snapshot of the enemies left when the field appears.
            Enemy[] left = Object.FindObjectsOfType<Enemy>();
            Wait(2.9f);
            // For 2.9 s no new enemy appears, so the spawner has stopped.
            Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.Contains(e, left));
            Wait(0.2f);
            // Within the next 0.2 s the field clears every fan.
            Assert.Null(Foe(Enemies.Fan));
            Wait(2.8f);
            // The wave's step is still running 5.9 s after the field appears and ends within 0.3 s
            // after that.
            Assert.Equal(0, EventIndex);
            Until(() => EventIndex == 1, 0.3f);
        }

        [Fact]
        public void DelayEventsEndingHalvesTheTimeScaleSoTheNextDelayTakesTwiceAsLong()
        {
            Begin(Quiet(StageScene.SlowMotionEvents));
            // The first delay runs at normal speed and ends at about 3 s.
            Wait(2.9f);
            Assert.Equal(1f, Time.timeScale);
            Until(() => EventIndex == 1, 0.2f);
            // Its ending halves the time scale.
            Assert.Equal(0.5f, Time.timeScale);
            // The second step ends about 4 s later, a delay that the name ties to the halved
            // scale.
            Wait(3.9f);
            Assert.Equal(1, EventIndex);
            Until(() => EventIndex == 2, 0.2f);
        }

        [Fact]
        public void TimeScaleControllerHoldsItsScaleEvenWhenThePauseButtonStopsTime()
        {
            Begin(Quiet(StageScene.TimeScaleEvents));
            // The controller sets the scale to 0.8 as soon as the stage starts.
            Assert.Equal(0.8f, Time.timeScale);
            float start = Time.time;
            Wait(1f);
            // Game time is scaled, so 1 s of waiting moves Time.time on by about 0.8.
            Assert.Equal(0.8f, Time.time - start, 1);
            Click("Pause");
            Assert.True(Shown("Pause Panel"));
            // The pause panel opens, yet the scale stays at 0.8.
            Assert.Equal(0.8f, Time.timeScale);
        }
    }
}
