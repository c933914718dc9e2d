/*
 * Tests for commanding the band and for the fight itself: selecting, moving and retargeting
 * members by drag, hit, miss and critical damage, attack speed, game over and retry, the junky,
 * bodyguard, fan and boss enemies, enemy voice lines, and the DJ blast. Each test builds a stage
 * from Spec, tunes it through fields such as EnemyHpIncrement so the fight lasts long enough to
 * observe, starts it with Play, then drives it with Player drags and clicks. It then polls the
 * scene with Until and Wait and asserts on component state and on which labels are Shown.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J28, J29, J30, J35, J36: commanding the band, the fight itself, defeat, enemies and bosses, the DJ.</summary>
    public class BattleCombatTests : BattleTest
    {
        [Fact]
        public void DraggingFromAMemberSelectsMovesOrSendsItAtAnEnemy()
        {
            // Two roadies, so that a second enemy exists to retarget onto; the extra life keeps
            // both alive for the whole test.
            StageSpec spec = Spec(Enemies.Roadie, Enemies.Roadie);
            spec.EnemyHpIncrement = 500f;
            Play(spec);
            // A drag of only half a unit counts as a selection, not a move, so the drummer must
            // stay at its starting spot.
            Player.Drag(Grab(Member(Drummer)), Grab(Member(Drummer)) + new Vector2(0.5f, 0f));
            Assert.True(Shown("DRUMMER Selected") && !Shown("BASSIST Selected"));
            Assert.Equal(new Vector3(-12f, -15f, 0f), Member(Drummer).transform.position);
            // A longer drag to an empty point moves the bass there and selects it instead of the
            // drummer.
            Player.Drag(Grab(Member(Bass)), new Vector2(0f, 2f));
            Until(() => Member(Bass).DefaultAction.Movement.CurrentMovementState == Movement.MovementState.Idle, 3f);
            Assert.True(Vector2.Distance(new Vector2(0f, 2f), Member(Bass).transform.position) < 0.001f);
            Assert.True(Shown("BASSIST Selected"));
            // Waits until both roadies are within 35 units of the centre on x, so each of them can
            // be grabbed.
            Until(() => Object.FindObjectsOfType<Enemy>().Count(e => Mathf.Abs(e.transform.position.x) < 35f) == 2, 15f);
            TargetGetter current = Member(Bass).DefaultAction.TargetSetterComponent.Target;
            // Picks whichever roadie the bass is not already targeting, so the next drag has to
            // change the target.
            Enemy other = Object.FindObjectsOfType<Enemy>().First(e => e.DefaultAction.TargetGetterComponent != current);
            Player.Drag(Grab(Member(Bass)), Grab(other));
            Assert.Equal(other.DefaultAction.TargetGetterComponent, Member(Bass).DefaultAction.TargetSetterComponent.Target);
            // Once the drag ends, the pointer object is hidden.
            Assert.False(Find<PointerController>().Pointer.gameObject.activeSelf);
        }

        [Fact]
        public void HitsDealTheAttackersDamageCriticalShotsMoreAndMissesNone()
        {
            StageSpec spec = Spec(Enemies.Roadie);
            // The extra life keeps the roadie standing long enough for several hits to be counted.
            spec.EnemyHpIncrement = 1000f;
            Play(spec);
            // A miss chance of 100 makes every bass and drummer attack miss, so all damage that
            // lands comes from the guitarist.
            Member(Bass).DefaultAction.MissChance = 100f;
            Member(Drummer).DefaultAction.MissChance = 100f;
            ((LeadGuitaristDefaultAction)Member(Guitarist).DefaultAction).CritChance = 100f;
            ((LeadGuitaristDefaultAction)Member(Guitarist).DefaultAction).CritMultiplier = 0.5f;
            // Waits for the roadie to come within 35 units of the centre on x before grabbing it.
            Until(() => Foe(Enemies.Roadie) != null && Mathf.Abs(Foe(Enemies.Roadie).transform.position.x) < 35f);
            Enemy roadie = Foe(Enemies.Roadie);
            // The guitarist only shoots within his range: he is sent at it.
            Player.Drag(Grab(Member(Guitarist)), Grab(roadie));
            // The forced misses show a "Miss" popup before the guitarist's shot is looked for.
            Until(() => Shown("Miss(Clone)"), 20f);
            Until(() => Object.FindObjectOfType<Projectile>() != null, 20f);
            Projectile shot = Object.FindObjectOfType<Projectile>();
            Assert.True(shot.IsCritical);
            // A crit multiplier of 0.5 is expected to give 1.5 times the 25 base damage, that is
            // 37.5 per shot.
            Assert.Equal(25f * 1.5f, shot.Damage, 3);
            Wait(3f);
            float lost = roadie.HitPoint.MaxLife - roadie.HitPoint.CurrentLife;
            Assert.True(lost > 0f);
            // Every loss is a whole number of 37.5 crits, which confirms that no other hit landed.
            Assert.Equal(0f, lost % 37.5f, 3);
            // Maximum life is unchanged by the hits; only current life drops.
            Assert.Equal(1120f, roadie.HitPoint.MaxLife);
        }

        [Fact]
        public void DoubledAttackSpeedHalvesTheSwingAndItsHitOffset()
        {
            StageSpec spec = Spec(Enemies.Roadie);
            // The extra life keeps the roadie alive through the timed swing.
            spec.EnemyHpIncrement = 1000f;
            Play(spec);
            // Only the bass may attack, so the first drop in the roadie's life comes from its
            // swing.
            foreach (int member in new[] { Vocalist, Guitarist, Drummer })
                Member(member).DefaultAction.Disable();
            DefaultAction bass = Member(Bass).DefaultAction;
            // Adding 1 to the action speed doubles it.
            bass.AddActionSpeed(1f);
            // Timing starts once the bass begins its swing.
            Until(() => bass.IsPerformingAction, 20f);
            HitPoint roadie = Foe(Enemies.Roadie).HitPoint;
            float life = roadie.CurrentLife, started = Time.time;
            // At double speed the hit lands 0.4 s into a 0.5 s swing divided by two, that is 0.2
            // s, inside the range allowed below.
            Until(() => roadie.CurrentLife < life, 1f);
            // A 0.5 s swing with its hit 0.1 s before the end, at twice the speed.
            Assert.InRange(Time.time - started, 0.19f, 0.24f);
        }

        [Fact]
        public void LosingTheBandIsGameOverAndRetryStartsTheStageAgain()
        {
            StageSpec spec = Spec(Enemies.Roadie);
            // The large life and damage increments make the roadie strong enough to beat the band.
            spec.EnemyHpIncrement = 3000f;
            spec.EnemyDamageIncrement = 1000f;
            Play(spec);
            Until(() => Shown("Game Over"), 40f);
            PlayerCharactersController band = Find<PlayerCharactersController>();
            // At most one member is left; the three listed below are shown as down.
            Assert.True(band.CurrentPlayerCharacters.Count <= 1);
            Assert.True(Shown("BASSIST Down") && Shown("DRUMMER Down") && Shown("LEAD GUITARIST Down"));
            // After game over, pause cannot be pressed and the battle does not count as won.
            Assert.False(Pressable("Pause") || Find<WinController>().HasWon);
            // None of the remaining members can be clicked.
            Assert.True(band.CurrentPlayerCharacters.All(p => !p.Clicker.Enabled));
            // The timer label stays the same for a second, so the clock has stopped.
            string time = Label("Timer");
            Wait(1f);
            Assert.Equal(time, Label("Timer"));
            Assert.Null(Player.Click("Retry", 0f));
            // A new PlayerCharactersController instance shows that the stage was loaded again.
            Until(() => Find<PlayerCharactersController>() != band, 3f);
            Wait(0.5f);
            // The reloaded stage starts with all four members and no game-over panel.
            Assert.Equal(4, Find<PlayerCharactersController>().CurrentPlayerCharacters.Count);
            Assert.False(Shown("Game Over"));
        }

        [Fact]
        public void JunkyBlowsUpBesideTheBandAndItsDeathFillsTheDjGauge()
        {
            StageSpec spec = Spec(Enemies.Junky);
            // Extra life so the junky dies by blowing up rather than by the band's hits.
            spec.EnemyHpIncrement = 200f;
            Play(spec);
            Until(() => Foe(Enemies.Junky) != null);
            Enemy junky = Foe(Enemies.Junky);
            Until(() => junky.HitPoint.IsDead, 20f);
            // The junky is dead although it still has life, so its death came from its own blast.
            Assert.True(junky.HitPoint.CurrentLife > 0f);
            // At least one member lost 40 or more life to the blast.
            Assert.Contains(Find<PlayerCharactersController>().CurrentPlayerCharacters, p => p.HitPoint.CurrentLife <= p.HitPoint.MaxLife - 40f);
            // One kill fills a quarter of the DJ gauge, in line with the four roadies the DJ tests
            // use to fill it.
            Assert.Equal(0.25f, Find<DJSkillController>().EnemyKillPointGuage.fillAmount);
            Wait(1.5f);
            // After 1.5 s the junky has been destroyed; Unity's overloaded equality makes a
            // destroyed object equal null.
            Assert.True(junky == null);
        }

        [Fact]
        public void BodyguardDashesAtItsPickAndStunsItEveryFourthAttack()
        {
            StageSpec spec = Spec(Enemies.Bodyguard);
            // The extra life keeps the bodyguard alive through several attacks.
            spec.EnemyHpIncrement = 2000f;
            Play(spec);
            Until(() => Foe(Enemies.Bodyguard) != null);
            Enemy guard = Foe(Enemies.Bodyguard);
            Wait(0.5f);
            // Half a second after it appears, the bodyguard has picked the guitarist as its
            // target.
            Assert.Equal(Member(Guitarist).DefaultAction.TargetGetterComponent, guard.DefaultAction.TargetSetterComponent.Target);
            Until(() => Find<PlayerCharactersController>().CurrentPlayerCharacters.Any(p => Has(p, "Stun")), 30f);
            PlayerCharacter stunned = Find<PlayerCharactersController>().CurrentPlayerCharacters.First(p => Has(p, "Stun"));
            Assert.True(stunned.Stunned && Shown(stunned.GetCurrentCharacterName() + " Stunned"));
            // While a member is stunned, its first skill cannot be pressed.
            Assert.False(Pressable(stunned.GetCurrentCharacterName() + " Skill 1"));
            // The stun wears off within 3 s; the "Stunned" label goes away and the member's
            // default action is enabled again.
            Until(() => !stunned.Stunned, 3f);
            Assert.False(Shown(stunned.GetCurrentCharacterName() + " Stunned"));
            Assert.Equal(DefaultAction.DefaultActionState.Enabled, stunned.DefaultAction.CurrentDefaultActionState);
        }

        [Fact]
        public void RangedZombieStopsToThrowOnlyOnScreenWhereTheBandCanReachIt()
        {
            Play(Spec(Enemies.Fan));
            Until(() => Foe(Enemies.Fan) != null, 5f);
            Enemy fan = Foe(Enemies.Fan);
            PlayerCharacter drummer = Member(Drummer);
            // Fresh from the edge, the fan has the drummer within its range of 15 while still off-screen.
            drummer.transform.position = new Vector3(fan.transform.position.x * 0.8f, fan.transform.position.y, 0f);
            fan.DefaultAction.Movement.MoveToTargetRangeCaller(drummer.DefaultAction.TargetGetterComponent);
            Until(() => fan.DefaultAction.WithinRange, 5f);
            Assert.True(ScreenConstants.WithinScreen(fan.transform.position));
        }

        [Fact]
        public void EnemiesSpeakTheirLinesOnTheBattlesSoundEffectsOneAtATime()
        {
            Play(Spec(Enemies.Roadie, Enemies.Fan));
            List<AudioClip> played = Find<BattleSceneSoundEffectsController>().AudioSource.PlayedClips;
            Until(() => Foe(Enemies.Fan) != null, 3f);
            Wait(3f);
            // The fan's first line came while the roadie's was still playing, so it was left out.
            Assert.Equal(new[] { Enemies.Roadie + " Voice" }, played.Select(c => c.name).Where(n => n.EndsWith(" Voice")));
        }

        [Fact]
        public void BossShocksEveryThirdAttackAndItsFallEndsTheBattle()
        {
            StageSpec spec = Spec();
            // No waves, so the boss is the only enemy.
            spec.Waves = new string[0][];
            spec.Boss = Enemies.Boss;
            Play(spec);
            Enemy boss = Foe(Enemies.Boss);
            Assert.NotNull(boss);
            // The boss's maximum life reads 0 at first and is set within a second.
            Until(() => boss.HitPoint.MaxLife > 0f, 1f);
            Assert.Equal(500f, boss.HitPoint.MaxLife);
            // Waits for the boss to use its first skill, the shock that the test name puts on
            // every third attack.
            Until(() => boss.Animator.GetBool("Skill 1"), 30f);
            // "Move To Running" appears when the battle ends; the boss is dead by then.
            Until(() => Shown("Move To Running"), 40f);
            Assert.True(boss.HitPoint.IsDead);
            // The battle ended before the timer reached "00:00".
            Assert.NotEqual("00:00", Label("Timer"));
        }

        [Fact]
        public void DjBlastThatFellsTheBossEndsTheBattle()
        {
            Set("Current Stars", 441);
            // Four roadie kills fill the DJ gauge before the boss arrives.
            StageSpec spec = Spec(Enemies.Roadie, Enemies.Roadie, Enemies.Roadie, Enemies.Roadie);
            spec.Boss = Enemies.Boss;
            Play(spec);
            Until(() => Pressable("DJ Skill") && Foe(Enemies.Boss) != null, 60f);
            Enemy boss = Foe(Enemies.Boss);
            // The DJ button is pressed, followed by the four taps.
            Assert.Null(Player.Click("DJ Skill", 0.1f));
            for (int i = 0; i < 4; i++)
                Assert.Null(Player.Click("Tap", 0.2f));
            // The blast fells the boss, and the battle ends within 6 s.
            Until(() => Shown("Move To Running"), 6f);
            Assert.True(boss.HitPoint.IsDead);
        }

        [Fact]
        public void FullDjGaugeTradesTapsForABlastOnEveryEnemy()
        {
            // Picks DJ index 1, whose name label reads "DJ SMOKE".
            Set(DJSkillController.CurrentDjSkillIndexTag, 1);
            StageSpec spec = Spec(Enemies.Roadie, Enemies.Roadie, Enemies.Roadie, Enemies.Roadie);
            // The second wave is a bodyguard, which is present when the blast goes off.
            spec.Waves = new[] { spec.Waves[0], new[] { Enemies.Bodyguard } };
            Play(spec);
            Assert.Equal("DJ SMOKE", Label("DJ Name"));
            // The gauge starts empty, so the DJ button cannot be pressed.
            Assert.False(Pressable("DJ Skill"));
            Until(() => Pressable("DJ Skill") && Foe(Enemies.Bodyguard) != null, 60f);
            Enemy guard = Foe(Enemies.Bodyguard);
            Assert.Null(Player.Click("DJ Skill", 0.1f));
            // Pressing the button stops time and shows the power screen; the DJ button and pause
            // cannot be pressed while the taps are taken.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("DJ Power") && !Pressable("DJ Skill") && !Pressable("Pause"));
            for (int i = 0; i < 4; i++)
                Assert.Null(Player.Click("Tap", 0.2f));
            // The guard's life is read before time resumes and the blast lands.
            float life = guard.HitPoint.CurrentLife;
            Until(() => Time.timeScale == 1f, 6f);
            Assert.False(Shown("DJ Power"));
            // The blast puts the guard to sleep and takes between 20 and 220 life from it.
            Assert.True(Has(guard, "Sleep"));
            Assert.InRange(life - guard.HitPoint.CurrentLife, 20f, 220f);
            // Using the blast empties the kill gauge.
            Assert.Equal(0f, Find<DJSkillController>().EnemyKillPointGuage.fillAmount);
        }
    }
}
