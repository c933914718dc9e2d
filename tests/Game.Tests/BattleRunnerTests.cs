/*
 * Covers the lane runner that follows a battle, and the gauntlet mode whose progress persists in
 * PlayerPrefs. Runner tests build a stage through ToRunner, then steer the band with vertical
 * drags and watch debris, heals and the skip button. Gauntlet tests seed saved gauntlet data
 * first, then enter or load its scene and check labels, scores and saved damage. Both gauntlet
 * tests finish by resetting the rank index.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J37 the runner segment, J39 a gauntlet run.</summary>
    public class BattleRunnerTests : BattleTest
    {
        /// <summary>A stage whose battle is an empty wave, so it goes straight to the runner with these spawns.</summary>
        static void ToRunner(int[] lanes, params int[] heals)
        {
            StageSpec spec = Spec();
            spec.RunnerLanes = lanes;
            spec.RunnerHeals = heals;
            Play(spec);
            Click("Move To Running");
            // Returns once the runner's skip button shows, so callers start with the run under
            // way.
            Until(() => Shown("Skip Running"), 5f);
        }

        static PlayerCharacter[] Band => Find<PlayerCharactersController>().CurrentPlayerCharacters.ToArray();

        /// <summary>
        /// A vertical drag at x = 0 between two world heights. Downward drags lower the lane index
        /// and the band's y by 15.
        /// </summary>
        static void Swipe(float fromY, float toY) => Player.Drag(new Vector2(0f, fromY), new Vector2(0f, toY));

        [Fact]
        public void SwipesMoveTheBandALaneAtATimeAndDebrisInAnotherLaneMissesIt()
        {
            // One debris spawn in lane 0, while the band starts in lane 1.
            ToRunner(new[] { 0 });
            Assert.True(Band.All(p => p.PlayerLane.CurrentLaneIndex == 1));
            float y = Member(Bass).transform.position.y;
            Swipe(5f, -10f);
            Assert.True(Band.All(p => p.PlayerLane.CurrentLaneIndex == 0));
            Assert.Equal(y - 15f, Member(Bass).transform.position.y, 3);
            // The release came while the band was still moving; the pointer moving after it is no swipe.
            Vector3 up = Camera.main.WorldToViewportPoint(new Vector2(0f, 20f));
            Input.SetMousePosition(new Vector3(up.x * Screen.width, up.y * Screen.height, 0f));
            Wait(0.5f);
            Assert.Equal(0, Member(Bass).PlayerLane.CurrentLaneIndex);
            // A further downward swipe from lane 0 leaves the band where it is, as lane 0 is the
            // lowest.
            Swipe(5f, -10f);
            Assert.Equal(y - 15f, Member(Bass).transform.position.y, 3);
            // A 6-unit upward drag leaves the lane unchanged, unlike the 15-unit drags around it.
            Swipe(-10f, -4f);
            Assert.Equal(0, Member(Bass).PlayerLane.CurrentLaneIndex);
            // Two upward swipes take the band from lane 0 to lane 2, ending 15 above the start.
            Swipe(-10f, 5f);
            Swipe(-10f, 5f);
            Assert.True(Band.All(p => p.PlayerLane.CurrentLaneIndex == 2));
            Assert.Equal(y + 15f, Member(Bass).transform.position.y, 3);
            Until(() => Shown("Continue"), 15f);
            // The debris in lane 0 passed a band in lane 2, so every life is still full.
            Assert.True(Band.All(p => p.HitPoint.CurrentLife == p.HitPoint.MaxLife));
        }

        [Fact]
        public void DebrisHurtsTheBandInItsLaneAndAPickupHealsIt()
        {
            // Two debris spawns and one heal spawn, all in lane 1, where the band starts.
            ToRunner(new[] { 1, 1 }, 1);
            // The band is system invulnerable during the run, yet debris still hurts it.
            Assert.True(((CharacterHitPoint)Member(Bass).HitPoint).IsSystemInvulnerable);
            Until(() => Member(Bass).HitPoint.CurrentLife < Member(Bass).HitPoint.MaxLife, 10f);
            // One hit takes 10% of max life from every member, not only from the bass.
            Assert.True(Band.All(p => Mathf.Abs(p.HitPoint.CurrentLife - p.HitPoint.MaxLife * 0.9f) < 0.01f));
            Assert.True(Shown("Crash(Clone)"));
            Until(() => Member(Bass).HitPoint.CurrentLife == Member(Bass).HitPoint.MaxLife, 5f);
            Assert.True(Band.All(p => p.HitPoint.CurrentLife == p.HitPoint.MaxLife));
            // Both debris spawns must be counted and no object tagged Runner Spawn left once
            // Continue shows.
            Until(() => Find<RunnerSpawnController>().DeathCount == 2, 5f);
            Until(() => Shown("Continue"), 5f);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Runner Spawn"));
        }

        [Fact]
        public void SkippingTheRunHealsTheBandAndEndsTheStage()
        {
            ToRunner(new[] { 1, 1 });
            Until(() => Member(Bass).HitPoint.CurrentLife < Member(Bass).HitPoint.MaxLife, 10f);
            Click("Skip Running");
            // Skipping restores full life at once and clears the countdown and spawns before the
            // results appear.
            Assert.True(Band.All(p => p.HitPoint.CurrentLife == p.HitPoint.MaxLife));
            Assert.False(Shown("Runner Countdown"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("Runner Spawn"));
            Until(() => Shown("Continue"), 5f);
        }

        [Fact]
        public void GauntletWavesRaiseTheScoreAndEnemiesAndAWinLeadsToTheNextLevel()
        {
            Gauntlet.ResetGauntletData();
            // The high score starts at 15, below the 30 scored in wave 1, so both the high score
            // and today's top must rise to 30.
            Set(Gauntlet.GauntletHighScore, 15);
            Enter(GameData.GauntletScene);
            Assert.Equal(("WAVE 1", "0"), (Label("Wave"), Label("Score")));
            Until(() => Label("Wave") == "WAVE 2", 60f);
            Assert.Equal(("30", 30, 30, 30), (Label("Score"), Int(Gauntlet.GauntletScore), Int(Gauntlet.GauntletHighScore), Int(Gauntlet.GauntTodayTopScoreTag)));
            Assert.Equal("00:00", Label("Timer"));
            Until(() => Foe(Enemies.Junky) != null, 5f);
            Wait(0.1f);
            // The wave 2 junky has 60 × 1.05 = 63 max life.
            Assert.Equal(60f * 1.05f, Foe(Enemies.Junky).HitPoint.MaxLife, 3);
            Until(() => Pressable("Next Level"), 90f);
            // After the win the score is 160, the wave count 3 and the boss kill count 1, with the
            // rank index still 0.
            Assert.Equal((160, 3, 1, 0), (Int(Gauntlet.GauntletScore), Int(Gauntlet.WaveCountTag), Int(Gauntlet.BossKilledTag), Gauntlet.rankIndex));
            Assert.False(Shown("Win"));
            PlayerCharacter bass = Member(Bass);
            // The bass's lost life is saved under its own key, so the next level can start it
            // hurt.
            Assert.Equal(bass.HitPoint.MaxLife - bass.HitPoint.CurrentLife, PlayerPrefs.GetFloat(Bass + Gauntlet.GauntletPlayerDamage), 3);
            Assert.Equal(Find<DJSkillController>().GetEnemyKillPoint(), PlayerPrefs.GetFloat(Gauntlet.DJSkillGauntletKillPoint));
            ClickToGcScene("Next Level");
            Until(() => Scene == GameData.GauntletScene, 5f);
            Wait(0.5f);
            // The next level carries on from wave 4 with the score of 160.
            Assert.Equal(("WAVE 4", "160"), (Label("Wave"), Label("Score")));
            Gauntlet.ResetRankIndex();
        }

        [Fact]
        public void GauntletKeepsItsFallenAndHurtAndEndsBackInTheMenu()
        {
            Gauntlet.ResetGauntletData();
            // Bass, guitarist and drummer are saved as fallen, and the vocalist as having taken 50
            // damage.
            foreach (int fallen in new[] { Bass, Guitarist, Drummer })
                Gauntlet.SetPlayerDeathStatus(fallen, 0);
            Gauntlet.SetPlayerHitPointDamage(Vocalist, 50f);
            Load(GameData.GauntletScene);
            // Only the vocalist joins, at 100 life.
            Assert.Equal(new[] { Member(Vocalist) }, Band);
            Assert.Equal(100f, Member(Vocalist).HitPoint.CurrentLife);
            Assert.True(Shown("Gauntlet Over") && !Shown("Game Over"));
            ClickToGcScene("Gauntlet Continue");
            // The gauntlet-over panel, not the game-over one, leads back to the menu with the
            // reward flag set.
            Assert.Equal(1, Int(GauntletMenuController.ShowRewardTag));
            Until(() => Scene == GameData.MenuScene, 5f);
            Gauntlet.ResetRankIndex();
        }
    }
}
