/*
 * Buys equipment and costumes through the shop screen and checks the deducted chips or gems, the
 * saved inventories and the offer refresh timer.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J12-J13: equipment for chips with its 8-hour refresh, costumes for gems.</summary>
    public class ShopTests : GameTest
    {
        [Fact]
        public void EquipmentIsBoughtWithChipsAfterConfirm()
        {
            Set("Total Coins", 600);
            Load();
            Click("Shop", "Shop VOCALIST", "Buy Armor");
            Assert.Equal("Old Stage Dress", Label("Message Title"));
            Click("Message Yes");
            // The armor costs 500 of the 600 chips.
            Assert.Equal("100", Label("Chips"));
            Item bought = Assert.Single(Item.GetCurrentItems("VOCALIST").Values);
            Assert.Equal(Item.ItemType.Armor, bought.CurrentItemType);
        }

        [Fact]
        public void FullInventoryRefusesAPurchase()
        {
            Set("Total Coins", 600);
            // Ten given weapons fill the bassist's default ten slots, so the purchase is refused
            // and the count stays at 10.
            for (int i = 0; i < 10; i++)
                Give(0);
            Load();
            Click("Shop", "Buy Weapon");
            Assert.Equal("NOT ENOUGH ITEM SLOT", Label("Message Title"));
            Assert.Equal(10, Item.GetCurrentItems("BASSIST").Count);
        }

        [Fact]
        public void OffersRefreshEveryEightHours()
        {
            // A refresh time saved 8 h 10 min back is past due. The offers are regenerated and the
            // new countdown reads 07h.
            Set("Shop Refresh Timer", Date(DateTime.Now.AddHours(-8).AddMinutes(-10)));
            Load();
            Click("Shop");
            Assert.NotEmpty(Str("3 Current Accessory Shop Equipment"));
            Assert.StartsWith("07h", Label("Refresh Time"));
        }

        [Fact]
        public void CostumeIsBoughtWithGems()
        {
            Set("Total Gems", 150);
            Load();
            Click("Shop", "Shop DRUMMER", "Costume Tab", "Buy Costume 1");
            Assert.Equal("Punk DRUMMER", Label("Message Title"));
            Click("Message Yes");
            // The costume costs 100 of the 150 gems, and its buy button gives way to Owned.
            Assert.Equal("50", Label("Gems"));
            Assert.True(Shown("Owned") && !Shown("Buy Costume 1"));
            Assert.Equal("Punk DRUMMER", Assert.Single(Costume.GetCurrentCostumes("DRUMMER")).CostumeName);
        }
    }
}
