/*
 * Seeds member inventories through Give and the costume store, then drives the band screen to
 * check item slots, equip keys, upgrade and sell prices, and slot unlocks. Equipped items are
 * saved under the member name plus the item type index, as in "BASSIST1 Equipped Item". An empty
 * string there means nothing is equipped.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J14-J19: browsing, equipping, upgrading, selling, slot unlocks, costumes.</summary>
    public class InventoryTests : GameTest
    {
        [Fact]
        public void MemberInventoryShowsItemsWithNewBadgeOnce()
        {
            Give(1, 0);
            Give(1, 2);
            Load();
            Click("Band", "Band VOCALIST");
            // The two items given to member 1 fill the first two slots. The second item, type 2,
            // is the one shown by Item Slot 2.
            Assert.True(Find<BandInventoryController>().InventorySlots[1].HasItem);
            Assert.True(Shown("Band Notification"));
            Click("Item Slot 2");
            Assert.Equal("Old Earrings", Label("Item Details/ItemNameValueLabel"));
            // Leaving for another member and coming back must clear the badge once the item has
            // been seen.
            Click("Close Item Details", "Band BASSIST", "Band VOCALIST");
            Assert.False(Find<BandInventoryController>().InventorySlots[0].NewNotification.activeSelf);
        }

        [Fact]
        public void DrummerAccessoryRollsTheDrummersOwnEffects()
        {
            Item accessory = GameData.Items().GetItem(3, (int)Item.ItemType.Accessory, 0);
            // Every rolled effect of the drummer's rank 0 accessory must be one of these three
            // effect types.
            Assert.All(accessory.ItemEffects, e => Assert.Contains((int)e.CurrentItemEffectType, new[] { 4, 7, 9 }));
        }

        [Fact]
        public void ItemIsEquippedAndUnequipped()
        {
            Give(0, 1);
            Load();
            Click("Band", "Item Slot 1", "Item Equip");
            Assert.Contains("Leather Jacket", Str("BASSIST1 Equipped Item"));
            Assert.True(Find<BandInventoryController>().EquipmentInventorySlots[1].HasItem);
            Click("Item Slot 1");
            Assert.Equal("UNEQUIP", Label("Item Equip/Label"));
            Click("Item Equip");
            Assert.Empty(Str("BASSIST1 Equipped Item"));
        }

        [Fact]
        public void UpgradeAndRankUpCostChips()
        {
            // A level 8 weapon: one upgrade costs 300 chips and turns the button to RANK UP.
            // Ranking up costs 325 more and resets the level to 0 at rank 1.
            Give(0, 0, 0, 8);
            Set("Total Coins", 1000);
            Load();
            Click("Band", "Item Slot 1", "Item Upgrade");
            Assert.Equal(1000 - 300, Int("Total Coins"));
            Assert.Equal("RANK UP", Find<InventorySlotDetailsPanel>().UpgradeValueLabel.text);
            Click("Item Upgrade");
            Item item = Assert.Single(Item.GetCurrentItems("BASSIST").Values);
            Assert.Equal((1, 0), (item.Rank, item.Level));
            Assert.Equal(700 - 325, Int("Total Coins"));
            Assert.True(Shown("Rank Up"));
        }

        [Fact]
        public void MaxedItemHasNoUpgrade()
        {
            // Rank 4 at level 9 shows MAX in the details and has no upgrade button.
            Give(2, 0, 4, 9);
            Load();
            Click("Band", "Band LEAD GUITARIST", "Item Slot 1");
            Assert.Equal("MAX", Label("Item Details/LevelValueLabel"));
            Assert.False(Shown("Item Upgrade"));
        }

        [Fact]
        public void SoldItemIsUnequippedRemovedAndPaid()
        {
            Give(3, 2, 1, 3);
            Load();
            // The item is equipped first, so the sale must also clear its equip key.
            Click("Band", "Band DRUMMER", "Item Slot 1", "Item Equip", "Item Slot 1", "Item Sell");
            Assert.Equal("Sell for 2250 Chips?", Label("Message Text"));
            Click("Message Yes");
            Assert.Empty(Item.GetCurrentItems("DRUMMER"));
            Assert.Empty(Str("DRUMMER2 Equipped Item"));
            Assert.Equal("2250", Label("Chips"));
        }

        [Fact]
        public void LockedSlotUnlocksFiveMoreForChips()
        {
            Set("Total Coins", 1500);
            Load();
            Click("Band", "Item Slot 11");
            // The default 10 slots end at slot 10, and unlocking five more takes 1000 of the 1500
            // chips. Slot 11 then opens with no message, while locked slot 16 is refused because
            // 500 chips are not enough.
            Assert.Equal("Unlock 5 slots for 1000 chips?", Label("Message Text"));
            Click("Message Yes");
            Assert.Equal((1, 500), (Int("Unlock Inventory Slot Count"), Int("Total Coins")));
            Assert.Equal(15, Find<BandInventoryController>().CurrentInventorySlotCount);
            Click("Item Slot 11");
            Assert.False(Shown("Message Panel"));
            Click("Item Slot 16", "Message Yes");
            Assert.Equal("NOT ENOUGH CHIPS", Label("Message Title"));
        }

        [Fact]
        public void CostumeIsEquippedAndUnequipped()
        {
            Costume.AddCostume(GameData.Costumes().VocalistCostumes[1]);
            Load();
            Click("Band", "Band VOCALIST", "Costume Slot 1", "Costume Equip");
            Assert.Contains("Glam VOCALIST", Str("VOCALIST Equipped Costume"));
            Assert.True(Find<BandInventoryController>().EquippedCostumeSlot.HasCostume);
            Click("Costume Slot 1");
            Assert.Equal("UNEQUIP", Label("Costume Equip/Label"));
            Click("Costume Equip");
            Assert.Empty(Str("VOCALIST Equipped Costume"));
        }
    }
}
