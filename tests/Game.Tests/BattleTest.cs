using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Battle scenes as a player meets them: a stage of the map, or a stage built by the host's
    /// stage builder from a smaller spec (one wave, no dialogue) under the name "Test Stage".
    /// </summary>
    public abstract class BattleTest : GameTest
    {
        protected const string TestStage = "Test Stage";
        protected static readonly string Stage1 = GameData.StageNames[0][0], Stage2 = GameData.StageNames[0][1];
        protected const int Bass = 0, Vocalist = 1, Guitarist = 2, Drummer = 3;

        /// <summary>A test stage: the given wave, no dialogue, no boss, and a one-debris runner.</summary>
        protected static StageSpec Spec(params string[] wave)
        {
            return new StageSpec { Name = TestStage, Dialogue = false, Boss = null, Waves = new[] { wave }, RunnerLanes = new[] { 1 }, RunnerHeals = new int[0] };
        }

        /// <summary>Builds the spec's scene through the stage builder, loads it and waits out the band's walk-in.</summary>
        protected static void Play(StageSpec spec)
        {
            SceneManager.RegisterScene(spec.Name, () => StageScene.Create(spec));
            Enter(spec.Name);
        }

        /// <summary>Loads a stage and waits the 2 s walk-in, after which the first event starts.</summary>
        protected static void Enter(string scene)
        {
            Load(scene);
            Wait(2f);
        }

        protected static PlayerCharacter Member(int type) =>
            UnityEngine.Object.FindObjectsOfType<PlayerCharacter>().First(p => (int)p.CurrentCharacterType == type);

        /// <summary>A world point on a character's body, where a press picks it.</summary>
        protected static Vector2 Grab(BattleCharacter character) => (Vector2)character.transform.position + new Vector2(0f, 3f);

        /// <summary>The first living enemy of that kind on the field, or null.</summary>
        protected static Enemy Foe(string kind) =>
            UnityEngine.Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.EnemyName == kind && !e.HitPoint.IsDead);

        protected static void Until(Func<bool> condition, float seconds = 30f) => Assert.True(Engine.RunUntil(condition, seconds));

        protected static bool Pressable(string button) => Player.Buttons().Contains(button);

        /// <summary>Equips a member's active skill (0-4) in the first slot, as the band menu saves it.</summary>
        protected static void EquipSkill(int member, int skill) =>
            Set(PlayerCharacter.CharacterNames[member] + EquippedSkillsController.EquippedPlayerActiveSkillSuffix + 0, skill);

        protected static void EquipPassive(int member, int skill) =>
            Set(PlayerCharacter.CharacterNames[member] + EquippedSkillsController.EquippedPlayerPassiveSkillSuffix + 0, skill);

        protected static bool Has(BattleCharacter character, string effect) =>
            character.gameObject.GetComponentsInChildren<ExternalEffect>().Any(e => e.name == effect + "(Clone)");

        protected static StageController Stage => Find<StageController>();

        protected static int EventIndex => Stage.StageSegments[0].CurrentEventIndex;
    }
}
