/*
 * Drives the boot sequence from the boot scene and checks the flags and scene names it leaves in
 * PlayerPrefs. It also checks the main menu's labels and level-up notice after seeded saves. Each
 * test starts from the cleared prefs that GameTest sets up.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>J1-J4: boot, the GC hop, menu start-up, level and level-up notice.</summary>
    public class BootTests : GameTest
    {
        [Fact]
        public void FirstBootShowsComicsThenLoadsFirstScene()
        {
            Load(GameData.BootScene);
            Assert.Equal(new[] { "Comic Next" }, Player.Buttons());
            Click("Comic Next");
            ClickToGcScene("Comic Start");
            // Read with a fallback of 1, so the check fails unless the comic flow actually wrote
            // 0.
            Assert.Equal(0, Int("First Boot", 1));
            Assert.Equal(GameData.FirstBootScene, Str("GC Collector Next Scene"));
            Assert.NotEmpty(Str("Shop Refresh Timer"));
        }

        [Fact]
        public void LaterBootGoesThroughGcSceneToMenu()
        {
            Set("First Boot", 0);
            // Loaded directly, without Load's half-second wait, so the run can stop on the first
            // frame in which the GC scene is active.
            SceneManager.LoadScene(GameData.BootScene);
            Assert.True(Engine.RunUntil(() => Scene == GameData.GcScene, 1f));
            // One more frame runs before the GC scene's tip label and its empty button list are
            // checked.
            Engine.Step();
            Assert.NotEmpty(Label("Tip"));
            Assert.Empty(Player.Buttons());
            Assert.True(Engine.RunUntil(() => Scene == GameData.MenuScene, 2f));
        }

        [Fact]
        public void MenuStartsWithEveryControllerInitialized()
        {
            Load();
            Assert.Equal("0", Label("Chips"));
            Assert.Equal("0", Label("Gems"));
            Assert.Equal("5/5", Label("Energy"));
            Assert.Equal("1", Label("Level"));
            Assert.NotEmpty(Find<GemShopController>().GemProducts[0].priceLabel.text);
            Assert.False(Input.multiTouchEnabled);
            Assert.False(Shown("Delete Progress"));
            Assert.Contains("DJ 1", GameObject.Find("Game Manager").GetComponent<MenuDjSkillsController>().DjSkillDescriptionValueLabel.text);
        }

        [Fact]
        public void StarsGiveLevelAndOneTimeLevelUpNotice()
        {
            // A save of 38 stars with the level-up flag raised should show level 5 and clear the
            // flag on load. The second load then shows no notice.
            Set("Current Stars", 38);
            Set("Recently Leveled Up", 1);
            Load();
            Assert.Equal("5", Label("Level"));
            Assert.True(Shown("Exp Star 2") && !Shown("Exp Star 3"));
            Assert.Contains("Level 2 Active Skill Unlocked", Label("Level Up Notes"));
            Assert.Equal(0, Int("Recently Leveled Up"));
            Click("Close Level Up");
            Load();
            Assert.False(Shown("Level Up"));
        }
    }
}
