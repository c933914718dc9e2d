/*
 * Seeds stage completion and star keys under the map's stage names, then checks which districts
 * and stage buttons the map offers and what confirming a stage saves.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J23-J24: map progress and district unlocks; picking and starting a stage.</summary>
    public class MapTests : GameTest
    {
        static readonly string[][] stages = GameData.StageNames;

        [Fact]
        public void MapShowsClearedStagesStarsAndTheNextOne()
        {
            Set(stages[0][0] + " Completed", 1);
            // Star counts are saved under the stage name directly followed by "Current Stars",
            // with no space.
            Set(stages[0][0] + "Current Stars", 2);
            Load();
            Click("District 1");
            Assert.Equal(new[] { "Stage 1-1", "Stage 1-2" }, Player.Buttons().FindAll(b => b.StartsWith("Stage ")));
            Assert.True(Shown("Star 2") && !Shown("Star 3"));
            Assert.DoesNotContain("District 2", Player.Buttons());
        }

        [Fact]
        public void ClearedDistrictUnlocksTheNextOnce()
        {
            Set(stages[0][0] + " Completed", 1);
            Set(stages[0][1] + " Completed", 1);
            Load();
            // Completing both stages of the first district shows the unlock notice on the first
            // load only. District 2 stays open on later loads.
            Assert.True(Shown("District Unlocked"));
            Assert.Contains("District 2", Player.Buttons());
            Assert.Equal(1, PlayerPrefsConstants.GetCurrentAvailableDistrictIndex());
            Load();
            Assert.False(Shown("District Unlocked"));
            Assert.Contains("District 2", Player.Buttons());
        }

        [Fact]
        public void ConfirmedStageSpendsEnergyAndLoads()
        {
            Load();
            Click("District 1", "Stage 1-1");
            ClickToGcScene("Confirm Stage");
            // Starting a stage takes one of the 5 starting energy points.
            Assert.Equal(4, Int("Current Energy"));
            Assert.Equal(stages[0][0], Str("GC Collector Next Scene"));
            Assert.Equal(1, Int("Current Stage Index"));
            // The fallback of -1 makes the check fail if the district index was never saved, since
            // 0 is also its real value here.
            Assert.Equal(0, Int("Current District Index", -1));
        }

        [Fact]
        public void UnavailableDistrictIsComingSoon()
        {
            Load();
            Click("District 3");
            Assert.Equal("COMING SOON!", Label("Message Text"));
            Assert.False(Shown("Stage Panel"));
        }
    }
}
