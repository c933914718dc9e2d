/*
 * Opens the gauntlet menu from a save with 9 stars and checks the daily try counter with its date
 * key, the gem-paid refill, the reward panel after a run and the high score read back from the
 * leaderboard client. OpenGauntlet loads the menu, so any prefs a test needs must be set before it
 * is called.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J38, J40, J41: entering the gauntlet, its daily tries, rewards, the leaderboard.</summary>
    public class GauntletTests : GameTest
    {
        void OpenGauntlet()
        {
            // Nine stars are enough to show the gauntlet button. With no stars it stays hidden, as
            // the locked test checks.
            Set("Current Stars", 9);
            Load();
            Click("Gauntlet", "Close Gauntlet Help", "Skip Dialogue");
        }

        [Fact]
        public void EnteringUsesATryAndLoadsTheFirstLevel()
        {
            OpenGauntlet();
            Assert.Equal(1, Int(GauntletMenuController.IntroTag));
            Assert.Equal(4, FindObjectsActive<PlayerCharacter>());
            ClickToGcScene("Enter Gauntlet");
            // Entering takes one try from the day's count of 3, leaving 2.
            Assert.Equal(2, Int(GauntletMenuController.GuantletTriesCounTag));
            Assert.Equal(GameData.GauntletScene, Str("GC Collector Next Scene"));
        }

        [Fact]
        public void GauntletIsLockedBelowLevelTwo()
        {
            Load();
            Assert.DoesNotContain("Gauntlet", Player.Buttons());
        }

        [Fact]
        public void NoTriesLeftSellsThreeMoreForGems()
        {
            Set(GauntletMenuController.GuantletTriesCounTag, 0);
            Set(GauntletMenuController.CurrentDate, Date(DateTime.Now));
            Set("Total Gems", 60);
            OpenGauntlet();
            Click("Enter Gauntlet");
            Assert.Equal("NO TRIES LEFT", Label("Message Title"));
            // Two confirmations buy three tries for 50 of the 60 gems, and the menu scene stays
            // active.
            Click("Message Yes", "Message Yes");
            Assert.Equal(("3/3", "10"), (Label("TryCount"), Label("Gems")));
            Assert.Equal(GameData.MenuScene, Scene);
        }

        [Fact]
        public void TriesComeBackOnANewDay()
        {
            Set(GauntletMenuController.GuantletTriesCounTag, 0);
            Set(GauntletMenuController.CurrentDate, Date(DateTime.Now.AddDays(-1)));
            OpenGauntlet();
            Assert.Equal("3/3", Label("TryCount"));
        }

        [Fact]
        public void FinishedRunShowsItsRewards()
        {
            Set(GauntletMenuController.ShowRewardTag, 1);
            // A static rank index selects the finished run's result. It is put back to 0 at the
            // end so later tests see the default.
            Gauntlet.rankIndex = 2;
            Load();
            Assert.True(Shown("Gauntlet Reward"));
            Assert.Equal(2, GameObject.Find("Reward Items").transform.childCount);
            Assert.Equal(0, Int(GauntletMenuController.ShowRewardTag));
            Gauntlet.rankIndex = 0;
        }

        [Fact]
        public void HighScoreIsReportedAndReadBackWithRank()
        {
            // Clears scores kept from earlier tests, so the reported 1200 ranks first.
            SA.Android.GMS.Games.AN_LeaderboardsClient.TestClearScores();
            Set("Current Gauntlet High Score", 1200);
            Load();
            // The rank label is still empty before the gauntlet is opened.
            Assert.Empty(Find<GauntletMenuController>().PlayerRankValueLabel.text);
            OpenGauntlet();
            Assert.Equal(("1200", "1"), (Label("PlayerHighScore"), Label("PlayerRank")));
            Assert.NotEmpty(Label("PlayerName"));
            Click("Leaderboard");
        }

        static int FindObjectsActive<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Length;
    }
}
