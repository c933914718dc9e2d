/*
 * Seeds chip, gem, ad and energy saves, then plays the menu's purchase, trade, ad and energy
 * dialogs. It checks message titles, labels and the saved balances. Refusals must leave the
 * balance as it was. The paid-purchase flag is a process-wide static, so it is switched off again
 * even when the click throws.
 */
using System;
using Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>J6-J11: chips, gems (bought, spent, traded for chips), the rewarded ad, energy.</summary>
    public class CurrencyTests : GameTest
    {
        [Fact]
        public void ShortOfChipsOffersTheChipShop()
        {
            Set("Total Coins", 499);
            Load();
            Click("Shop", "Buy Weapon");
            Assert.Equal("NOT ENOUGH CHIPS", Label("Message Title"));
            Click("Message Yes");
            Assert.True(Shown("Chip Shop"));
            Assert.Equal(499, Int("Total Coins"));
        }

        [Fact]
        public void GemPurchaseIsRefusedUnpaid()
        {
            Load();
            Click("Add Gems", "Buy Gems 1");
            Assert.Equal("PURCHASE FAILED", Label("Message Title"));
            Assert.Equal("0", Label("Gems"));
        }

        [Fact]
        public void PaidGemPurchaseAddsGems()
        {
            Load();
            // Without this flag the purchasing module refuses the payment, as
            // GemPurchaseIsRefusedUnpaid shows.
            UnityEngine.Purchasing.StandardPurchasingModule.TestPaysPurchases = true;
            try
            {
                Click("Add Gems", "Buy Gems 2");
            }
            finally
            {
                UnityEngine.Purchasing.StandardPurchasingModule.TestPaysPurchases = false;
            }
            Assert.Equal("PURCHASE SUCCESS", Label("Message Title"));
            Assert.Equal("550", Label("Gems"));
        }

        [Fact]
        public void ShortOfGemsOffersTheGemShop()
        {
            Set("Total Gems", 9);
            Load();
            Click("Add Chips", "Buy Chips 1");
            Assert.Equal("NOT ENOUGH GEMS", Label("Message Title"));
            Click("Message Yes");
            Assert.True(Shown("Gem Shop"));
            Assert.Equal(9, Int("Total Gems"));
        }

        [Fact]
        public void GemsBuyChipsAfterConfirm()
        {
            Set("Total Gems", 15);
            Load();
            Click("Add Chips", "Buy Chips 1");
            Assert.Equal("Buy 1000 Chips for 10 Gems?", Label("Message Text"));
            Click("Message Yes");
            // The 10 gems asked in the prompt leave 5 of the 15, and the 1000 chips land on an
            // empty balance.
            Assert.Equal(("5", "1000"), (Label("Gems"), Label("Chips")));
        }

        [Fact]
        public void RewardedAdGivesGemsUntilTheThirdOfTheDay()
        {
            // One ad has already been watched today. Two more views raise the count to 3 and the
            // gems from 0 to 10, 5 each, and a further view is refused.
            Set("Gem Ad Count", 1);
            Set("Current Ad Date", Date(DateTime.Now));
            Load();
            Click("Watch Ad", "Close Ad Reward", "Watch Ad");
            Assert.Equal(("10", 3), (Label("Gems"), Int("Gem Ad Count")));
            Click("Close Ad Reward", "Watch Ad");
            Assert.Equal("NO ADS LEFT", Label("Message Title"));
            Assert.Equal("10", Label("Gems"));
        }

        [Fact]
        public void AdCountResetsOnANewDay()
        {
            Set("Gem Ad Count", 3);
            // A count of 3 saved yesterday is reset, so one view leaves the count at 1 with 5
            // gems.
            Set("Current Ad Date", Date(DateTime.Now.AddDays(-1)));
            Load();
            Click("Watch Ad");
            Assert.Equal(("5", 1), (Label("Gems"), Int("Gem Ad Count")));
        }

        [Fact]
        public void EnergyRegeneratesOfflineAndWhilePlaying()
        {
            Set("Current Energy", 1);
            // Dates go through Date's fixed invariant pattern, since the test culture writes dots.
            // From 1 energy, 700 s on the timer should give 3/5. Restarting the timer 300 s back
            // while the menu runs should add one more.
            Set("Energy Timer Started", Date(DateTime.Now.AddSeconds(-700)));
            Load();
            Assert.Equal("3/5", Label("Energy"));
            Assert.True(Shown("Energy Timer Panel"));
            Set("Energy Timer Started", Date(DateTime.Now.AddSeconds(-300)));
            Wait(0.1f);
            Assert.Equal("4/5", Label("Energy"));
        }

        [Fact]
        public void NoEnergyIsRestoredWithGems()
        {
            Set("Current Energy", 0);
            Set("Energy Timer Started", Date(DateTime.Now));
            Set("Total Gems", 25);
            Load();
            // With 0 energy and the timer just started, confirming a stage is refused. Two
            // confirmations restore 5/5 for 20 of the 25 gems, and the menu scene stays active.
            Click("District 1", "Stage 1-1", "Confirm Stage");
            Assert.Equal("NO ENERGY LEFT", Label("Message Title"));
            Click("Message Yes", "Message Yes");
            Assert.Equal(("5/5", "5"), (Label("Energy"), Label("Gems")));
            Assert.Equal(GameData.MenuScene, Scene);
        }
    }
}
