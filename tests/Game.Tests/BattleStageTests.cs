/*
 * Plays whole stages, from loading the band with its saved level and gear through events, waves,
 * dialogue and the tutorial to the rewards screen and the map. Most tests seed PlayerPrefs with
 * Set and Give, then start a stage with Load, Enter or Play. They then drive it with clicks and
 * drags and compare labels, saved values, positions and time scale with expected numbers. Waits
 * and Until calls separate the phases, so assertions hold only at the point where they sit.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J25, J26, J27, J31, J32, J42, J43, J46: a stage from its start to its win, and what runs around it.</summary>
    public class BattleStageTests : BattleTest
    {
        [Fact]
        public void BattleStartsWithTheBandsLevelAndEquipment()
        {
            // 18 stars puts the band at level 3, as the 2 × 0.02 term below shows.
            Set("Current Stars", 18);
            Item bass = Give(Bass);
            bass.ItemEffects = new[] { new ItemEffect { CurrentItemEffectType = ItemEffect.ItemEffectType.DamageIncrease, EffectValuePercentage = 0.05f } };
            // The item is saved as JSON in the bass's slot 0.
            Set(PlayerCharacter.CharacterNames[Bass] + "0 Equipped Item", bass.ToJson());
            Load(Stage2);
            float damage = Characters.BaseDamages[Bass];
            // Weapon stat, its first effect (+5% damage), then 2% of the base per level above 1.
            Assert.Equal((damage + bass.GetStatValue()) * 1.05f + damage * 2 * 0.02f, Member(Bass).DefaultAction.ActionValue, 3);
            // The drummer has no item, so only the two levels' 4% applies.
            Assert.Equal(Characters.BaseDamages[Drummer] * 1.04f, Member(Drummer).DefaultAction.ActionValue, 3);
            Assert.Equal(4, Int("Current Available Players"));
            Assert.True(Shown("BASSIST Selected"));
            Assert.Equal(("DOWNTOWN", "STAGE 1-2"), (Label("District Name"), Label("Stage Name")));
        }

        [Fact]
        public void CooldownItemEffectShortensTheEquippedSkill()
        {
            Item mic = Give(Vocalist);
            mic.ItemEffects = new[] { new ItemEffect { CurrentItemEffectType = ItemEffect.ItemEffectType.CooldownReduction, EffectValuePercentage = 0.05f } };
            Set(PlayerCharacter.CharacterNames[Vocalist] + "0 Equipped Item", mic.ToJson());
            Enter(Stage2);
            Assert.Null(Player.Click("VOCALIST Skill 1", 1f));
            // 10 s less 5 % leaves 8.5 s after a second; the full cooldown would read 9.
            Assert.Equal("8", Label("VOCALIST Skill 1 Time"));
        }

        [Fact]
        public void EncoreWaivesOneCooldownAndASecondUseWithinTheSecondKeepsTheRealOne()
        {
            Enter(Stage2);
            // The vocalist's first equipped active skill, with its cooldown recorded before the
            // encore chance is changed.
            VocalistSkill skill = (VocalistSkill)Member(Vocalist).EquippedSkillsController.EquippedActiveSkills[0];
            float cooldown = skill.Cooldown;
            // A 100% encore chance makes the first use free, so the button stays pressable and the
            // encore marker shows.
            skill.EncoreChance = 100f;
            Assert.Null(Player.Click("VOCALIST Skill 1", 0.3f));
            Assert.True(Shown("VOCALIST Skill 1 Encore") && Pressable("VOCALIST Skill 1"));
            skill.EncoreChance = 0f;
            // With the encore chance at 0, a second use within 2 s must leave the skill's cooldown
            // value untouched.
            Assert.Null(Player.Click("VOCALIST Skill 1", 2f));
            Assert.Equal(cooldown, skill.Cooldown);
        }

        [Fact]
        public void SegmentsRunTheirEventsInOrderThenTheBandMovesToTheRunner()
        {
            Load(Stage2);
            // At the start the band is system invulnerable and skills are locked; both change once
            // the dialogue appears.
            Assert.True(((CharacterHitPoint)Member(Bass).HitPoint).IsSystemInvulnerable);
            Assert.False(Pressable("BASSIST Skill 1"));
            Wait(2f);
            Assert.True(Shown("Dialogue Panel") && Pressable("BASSIST Skill 1"));
            Click("Skip Dialogue");
            // Skipping the dialogue moves to event 1, lifts the invulnerability and starts the
            // timer.
            Assert.Equal(1, EventIndex);
            Assert.False(((CharacterHitPoint)Member(Bass).HitPoint).IsSystemInvulnerable);
            string started = Label("Timer");
            Wait(1f);
            Assert.NotEqual(started, Label("Timer"));
            Until(() => EventIndex == 2, 40f);
            Until(() => Shown("Move To Running"), 40f);
            // When the runner button shows, the timer has stopped, and the skills and the DJ are
            // gone.
            string time = Label("Timer");
            Wait(1f);
            Assert.Equal(time, Label("Timer"));
            Assert.False(Pressable("BASSIST Skill 1") || Shown("DJ"));
            Assert.Null(Player.Click("Move To Running", 0.5f));
            // Half a second into the move, the camera is between 1 and 83 on x. Once the runner is
            // ready it is back at 0, with the bass at (-25, -2) and its clicker off.
            Assert.InRange(Camera.main.transform.position.x, 1f, 83f);
            Until(() => Shown("Skip Running"), 5f);
            Assert.Equal(0f, Camera.main.transform.position.x);
            Assert.False(Member(Bass).Clicker.enabled);
            Assert.Equal(new Vector3(-25f, -2f, 0f), Member(Bass).transform.position);
        }

        [Fact]
        public void WaveEnemiesComeFromTheEdgesAndTheirDeathsEndTheEvent()
        {
            Play(Spec(Enemies.Roadie, Enemies.Roadie));
            Wait(1.6f);
            Enemy first = Foe(Enemies.Roadie);
            // Wave enemies appear at x = ±53, with y between -20 and 7, and 120 max life.
            Assert.Equal(53f, Mathf.Abs(first.transform.position.x));
            Assert.InRange(first.transform.position.y, -20f, 7f);
            Assert.Equal(120f, first.HitPoint.MaxLife);
            EnemySpawnController spawner = Find<EnemySpawnController>();
            Until(() => spawner.DeathCount == 2, 30f);
            Assert.Equal(2, spawner.KillCountByName[Enemies.Roadie]);
            Assert.True(Shown("Move To Running"));
            // 1.5 s after both deaths, no object tagged Enemy is left.
            Wait(1.5f);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        }

        [Fact]
        public void TimerTurnsRedPastTheLimitAndAWinWithALossEarnsOneStar()
        {
            StageSpec spec = Spec(Enemies.Roadie);
            // A 1 s limit turns the timer red by the 2 s mark. Weakened but hard-hitting roadies
            // make the win cost at least one member.
            spec.TimeLimit = 1f;
            spec.EnemyHpIncrement = -60f;
            spec.EnemyDamageIncrement = 1000f;
            Play(spec);
            Wait(2f);
            Assert.Equal(Color.red, Stage.TimerValueLabel.color);
            Until(() => Shown("Move To Running"), 20f);
            Assert.InRange(Find<PlayerCharactersController>().CurrentPlayerCharacters.Count, 1, 3);
            Click("Move To Running");
            Until(() => Shown("Skip Running"), 5f);
            Click("Skip Running");
            Until(() => Shown("Continue"), 5f);
            Assert.True(Shown("Star 1") && !Shown("Star 2") && !Shown("No Death Star") && !Shown("Time Star"));
            // Losing a member and going over time leaves a single star, both in the total and for
            // the stage.
            Assert.Equal((1, 1), (Int("Current Stars"), Int(TestStage + "Current Stars")));
        }

        [Fact]
        public void WinningGivesStarsExperienceAndChipsAndTheMapShowsTheStageCleared()
        {
            Set(Stage1 + " Completed", 1);
            // The 3 new stars raise the starting 7 to 10.
            Set("Current Stars", 7);
            Enter(Stage2);
            Click("Skip Dialogue");
            Until(() => Shown("Move To Running"), 60f);
            Click("Move To Running");
            Until(() => Shown("Skip Running"), 5f);
            Click("Skip Running");
            Until(() => Shown("Continue"), 5f);
            Assert.True(Shown("Star 3") && Shown("No Death Star") && Shown("Time Star"));
            Assert.Equal((10, 3, 1), (Int("Current Stars"), Int(Stage2 + "Current Stars"), Int(Stage2 + " Completed")));
            Assert.Equal(Stage2, Str("Newly Completed Stage"));
            // District 1 pays 100, +10 a star past the first, and up to 19 more.
            int chips = Int("Total Coins");
            // 100 + 10 × 2 for stars 2 and 3 gives 120, and the extra of up to 19 makes 139.
            Assert.InRange(chips, 120, 139);
            Assert.False(Pressable("Pause") || Member(Bass).Clicker.Enabled);
            Assert.True(Member(Bass).Animator.GetBool("Victory"));
            Click("Skip First Panel");
            // One experience star, and a level up to 2 flagged as recent.
            Assert.True(Shown("Exp Star 1") && !Shown("Exp Star 2") && Shown("Level Up"));
            Assert.Equal(("2", 1), (Label("Level"), Int("Recently Leveled Up")));
            Until(() => Pressable("Skip Second Panel"), 7f);
            Click("Skip Second Panel");
            // The chip label on the second panel matches the saved total.
            Assert.Equal(chips.ToString(), Label("Chip Reward"));
            ClickToGcScene("Continue");
            Until(() => Scene == GameData.MenuScene, 5f);
            Click("District 1");
            Assert.Contains("Stage 1-2", Player.Buttons());
            Assert.True(Shown("Star 3"));
        }

        [Fact]
        public void PauseStopsTheBattleUntilResumed()
        {
            Play(Spec(Enemies.Roadie));
            Click("Pause");
            // A time scale of 0 freezes both the timer and the bass's position until Resume sets
            // it back to 1.
            Assert.Equal(0f, Time.timeScale);
            string time = Label("Timer");
            Vector3 place = Member(Bass).transform.position;
            Wait(2f);
            Assert.Equal((time, place), (Label("Timer"), Member(Bass).transform.position));
            Click("Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.NotEqual(time, Label("Timer"));
        }

        [Fact]
        public void DialogueTypesItsLinesAdvancesOnClickAndBlocksTheBand()
        {
            Enter(Stage2);
            // While the dialogue runs, input is in DialogueOnly state and the first line is still
            // typing.
            Assert.Equal(InputController.State.DialogueOnly, Find<InputController>().CurrentState);
            Assert.NotEqual("They're coming from both sides!", Label("Dialogue Text"));
            // One click finishes the typing, showing the full line.
            Assert.Null(Player.Click("Dialogue", 0.1f));
            Assert.Equal("They're coming from both sides!", Label("Dialogue Text"));
            Vector3 place = Member(Bass).transform.position;
            // A drag on the bass is ignored while dialogue blocks input.
            Player.Drag(Grab(Member(Bass)), new Vector2(10f, -4f));
            Assert.Equal(place, Member(Bass).transform.position);
            Assert.False(Shown("Dialogue Image"));
            Assert.Null(Player.Click("Dialogue", 0.1f));
            // The second line shows a portrait image named Crowd.
            Assert.True(Shown("Dialogue Image") && Shown("Portrait Frame"));
            Assert.Equal("Crowd", Find<DialogueController>().DialogueImage.sprite.name);
            Assert.Null(Player.Click("Dialogue", 0.1f));
            Assert.Equal("Then we play louder.", Label("Dialogue Text"));
            Assert.Equal(0, EventIndex);
            // The last click closes the panel, returns input to Normal, advances to event 1 and
            // enables autoplay.
            Click("Dialogue");
            Assert.False(Shown("Dialogue Panel"));
            Assert.Equal((InputController.State.Normal, 1), (Find<InputController>().CurrentState, EventIndex));
            Assert.True(Find<AutoPlayController>().Enabled);
        }

        [Fact]
        public void TutorialStepsFollowThePointerToTheSpotAndTheDummy()
        {
            Enter(Stage1);
            Click("Skip Dialogue");
            TutorialPointer pointer = Find<TutorialPointer>();
            Assert.True(Shown("Move Here") && pointer != null);
            Vector3 shown = pointer.transform.position;
            Wait(0.5f);
            // The pointer moves on its own over half a second.
            Assert.NotEqual(shown, pointer.transform.position);
            Player.Drag(Grab(Member(Bass)), new Vector2(4f, -4f));
            Until(() => EventIndex == 2, 5f);
            Wait(2f);
            Enemy dummy = Foe("Practice Dummy");
            Assert.Equal(dummy.HitPoint.MaxLife, dummy.HitPoint.CurrentLife);
            // Autoplay stays off and the dummy untouched until the bass is dragged onto it.
            // Killing the dummy advances to event 3, removes the pointer and turns autoplay on.
            Assert.Equal(AutoPlayController.State.off, Find<AutoPlayController>().CurrentAutoPlayState);
            Player.Drag(Grab(Member(Bass)), Grab(dummy));
            Until(() => EventIndex == 3, 10f);
            Assert.True(dummy.HitPoint.IsDead);
            Assert.Null(Find<TutorialPointer>());
            Assert.Equal(AutoPlayController.State.on, Find<AutoPlayController>().CurrentAutoPlayState);
        }

        [Fact]
        public void BattleIsLetterboxedToThreeByOneAtThirtyFramesASecond()
        {
            Play(Spec(Enemies.Roadie));
            Camera camera = Camera.main;
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal((0f, 1f), (camera.rect.x, camera.rect.width));
            // A camera rect height of 1920 / 1080 / 3, about 0.593, centred vertically at y of
            // about 0.204, leaves a 3:1 view across the full width.
            Assert.Equal(1920f / 1080f / 3f, camera.rect.height, 4);
            Assert.Equal((1f - camera.rect.height) / 2f, camera.rect.y, 4);
            Assert.Equal(100f / 3f, camera.fieldOfView, 1);
        }
    }
}
