/*
 * Drives the band and DJ screens by clicking named objects after seeding values with Set, then
 * checks labels, shown objects and stored integers: the picked member's preview, which skills can
 * be equipped at a given star count, and the chosen DJ skill.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J20-J22: member preview, player skills by level, the DJ skill.</summary>
    public class BandTests : GameTest
    {
        [Fact]
        public void PickedMemberIsPreviewedWithStats()
        {
            Load();
            Click("Band");
            // Before any member is picked, the details already show BASSIST, which is also the
            // member whose equip keys the skill test reads.
            Assert.Equal("BASSIST", Label("Member Details/NameValueLabel"));
            Click("Band DRUMMER");
            PlayerCharacter preview = Find<PlayerCharacter>();
            Assert.Equal(PlayerCharacter.CharacterType.Drummer, preview.CurrentCharacterType);
            Assert.False(preview.Clicker.enabled);
            Assert.Equal("DRUMMER", Label("Member Details/NameValueLabel"));
            Assert.Equal("400", Label("Member Details/HpValueLabel"));
        }

        [Fact]
        public void SkillsUnlockByLevelAndAreEquipped()
        {
            Set("Current Stars", 45);
            Load();
            Click("Band", "Active Skill 2 Equip", "Passive Skill 1 Equip");
            // Button names count from 1 and stored indices from 0: Active Skill 2 is stored as 1
            // and Passive Skill 1 as 0.
            Assert.Equal((1, 0), (Int("BASSIST Equipped Player Active Skill 1", -1), Int("BASSIST Equipped Player Passive Skill 0", -1)));
            Assert.False(Shown("Active Skill 3 Equip"));
            Click("Active Skill 2 Equip");
            // A second click on the same Equip clears that slot to -1.
            Assert.Equal(-1, Int("BASSIST Equipped Player Active Skill 1", 5));
            Assert.True(Shown("New Passive Skill"));
        }

        [Fact]
        public void ChosenDjSkillIsSaved()
        {
            Set(GameData.StageNames[0][0] + " Completed", 1);
            Load();
            Click("DJ", "DJ 2");
            // DJ 2 is saved as index 1, and its description label begins with its name.
            Assert.Equal(1, Int("Current Dj Skill Index"));
            Assert.StartsWith("DJ 2", Label("DJ Description"));
        }
    }
}
