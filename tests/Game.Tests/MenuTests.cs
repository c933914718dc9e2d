/*
 * Plays the roadie errands, the shop tutorial gate and the settings sliders from the menu,
 * checking the timer, gem and volume values saved in PlayerPrefs.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J5, J44, J45: roadie errands, the menu tutorial and progress gates, volume.</summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void RoadieErrandCountsDownIsSkippedAndBringsItems()
        {
            Set("Total Gems", 10);
            Load();
            Click("Roadie 1", "Send To Record Store");
            Assert.Equal(1, Int("Roadie 1 Roadie Timer Started"));
            // A fresh errand to the record store counts down from one hour.
            Assert.StartsWith("0h 59m", Label("Time Left"));
            Click("Roadie 1");
            // Skipping costs the 10 seeded gems, leaving 0.
            Assert.Equal("10", Label("Skip Gem Cost"));
            Click("Skip Errand", "Message Yes");
            Assert.Equal(("DONE", "0"), (Label("Time Left"), Label("Gems")));
            Click("Roadie 1");
            Assert.Equal("ERRAND SUCCESS", Label("Errand Reward/TitleValueLabel"));
            Assert.Equal(2, GameObject.Find("Errand Items").transform.childCount);
            Assert.Equal(0, Int("Roadie 1 Roadie Timer Started"));
        }

        [Fact]
        public void FailedErrandBringsItsItemsBackOnlyForGems()
        {
            Set("Total Gems", 100);
            Load();
            // Failure chance is set to 100 on destination panel 1 so the warehouse errand is
            // expected to fail.
            Find<RoadieController>().RoadieDestinationPickerPanels[1].RoadieDestination.FailureChance = 100;
            Click("Roadie 1", "Send To Warehouse", "Roadie 1", "Skip Errand", "Message Yes", "Roadie 1");
            Assert.Equal("ERRAND FAILED", Label("Errand Reward/TitleValueLabel"));
            Assert.Equal(0, GameObject.Find("Errand Items").transform.childCount);
            Click("Retrieve Items", "Message Yes");
            Assert.Equal(3, GameObject.Find("Errand Items").transform.childCount);
            // The skip and the retrieval together cost 90 of the 100 gems, written as 40 and 50.
            Assert.Equal(100 - 40 - 50, Int("Total Gems"));
            Assert.False(Shown("Retrieve Items"));
        }

        [Fact]
        public void ShopTutorialRunsOnceAfterTheFirstStage()
        {
            Load();
            Assert.False(Shown("Shop Tutorial Panel"));
            Assert.DoesNotContain("DJ", Player.Buttons());
            // Completing the first stage is what opens the DJ button and the shop tutorial.
            Set(GameData.StageNames[0][0] + " Completed", 1);
            Load();
            Assert.Contains("DJ", Player.Buttons());
            Click("Tutorial Free Weapon");
            Assert.Equal(0, Int("Total Coins"));
            Assert.Single(Item.GetCurrentItems("BASSIST"));
            Click("Tutorial Get Chips", "Item Upgrade");
            // The tutorial's chips pay for exactly one upgrade: the weapon reaches level 1 and the
            // balance is back to 0.
            Assert.Equal((1, 0), (Assert.Single(Item.GetCurrentItems("BASSIST").Values).Level, Int("Total Coins")));
            Load();
            Assert.False(Shown("Shop Tutorial"));
        }

        [Fact]
        public void VolumeSlidersAreSaved()
        {
            Load();
            Click("Settings");
            Assert.Null(Player.Slide("Music Volume", 0.4f));
            Assert.Null(Player.Slide("Sound Volume", 0.3f));
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("Background Music Tag"), 3);
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("SFX Volume"), 3);
            Load();
            // After the reload, the camera's music source is expected at 0.2, not the raw 0.4
            // saved by the slider.
            Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume, 3);
        }
    }
}
