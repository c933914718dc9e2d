/*
 * Builds the band, inventory, skills and DJ parts of the menu scene as methods of the shared
 * partial class. It wires each new UI object into controllers that Create has already added to the
 * manager object. Band creates its panel and passes it to Inventory and Skills, which hang their
 * slots and detail panels under it. Slot, SlotParts and CostumeSlot give item and costume slots a
 * common set of child objects. The methods read shared static fields such as bandButton,
 * navigation, inventory, skills and items, so they only work once Create has assigned them.
 */
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class MenuScene
    {
        /// <summary>
        /// The lock cutoff in Inventory is a literal 10 and is not derived from this count. With
        /// 20, slots 10 to 19 (ten slots) get the unlock listener; raising the count to 30 would
        /// give twenty such slots.
        /// </summary>
        const int inventorySlotCount = 20;

        /// <summary>
        /// The band panel: member buttons, the preview with its stats, the inventory (20 slots; the
        /// ten past the free ones start locked and open the unlock offer), the equipped slots, the
        /// costume slots, the item and costume details, and the skills.
        /// </summary>
        static void Band()
        {
            GameObject panel = Panel("Band Panel");
            // Both listeners go on the button that Navigation created, show-panel first and then
            // band.Initialize. Band must run after Navigation, or bandButton is still null here.
            bandButton.onClick.AddPersistentListener(() => panel.SetActive(true));
            bandButton.onClick.AddPersistentListener(band.Initialize);
            for (int i = 0; i < PlayerCharacter.CharacterNames.Length; i++)
            {
                // The local copy gives each lambda its own index. Capturing i itself would leave
                // every button calling SetCurrentCharacter with CharacterNames.Length, the value i
                // has after the loop.
                int index = i;
                B.Button("Band " + PlayerCharacter.CharacterNames[i], panel, () => band.SetCurrentCharacter(index));
            }
            // band and characters point at each other below. Both components already exist because
            // Create added them before calling Band.
            band.BandInventoryController = inventory;
            band.BandSkillsMenuController = skills;
            band.MenuCharacterController = characters;
            // The notification is parented to the band navigation button, not to the panel, so it
            // sits on the main screen outside the closed panel.
            band.Notication = B.Go("Band Notification", bandButton.gameObject, false);

            characters.ShopController = shop;
            characters.BandMenuController = band;
            // The preview gets the same players array that Create built, so it shares those
            // PlayerCharacter objects with the gauntlet previews.
            characters.MenuCharacterPreviews = B.Make<MenuCharacterPreviews>("Character Preview", panel);
            characters.MenuCharacterPreviews.PlayerCharacters = players;
            MenuCharacterDetailsPanel details = B.Fill(B.Make<MenuCharacterDetailsPanel>("Member Details", panel));
            details.StatDefaultColor = Color.white;
            details.UpColor = Color.green;
            details.DownColor = Color.red;
            // Only one details panel is built; it is wrapped in a one-element array.
            characters.MenuCharacterDetailsPanels = new[] { details };

            // Inventory must run before Tutorial, because Tutorial reads
            // inventory.InventorySlots[0].
            Inventory(panel);
            Skills(panel);
        }

        static void Inventory(GameObject panel)
        {
            inventory.ShopController = shop;
            inventory.BandMenuController = band;
            inventory.ItemInventoryList = items;
            inventory.CostumeInventoryList = costumes;
            inventory.MessagePanel = message;
            inventory.CoinController = coins;
            inventory.SoundEffectsController = sfx;
            inventory.RankWindowSprites = B.Sprites(5, "Rank Window");
            inventory.RankUpAnimation = Panel("Rank Up");
            // Item slots go under this scrolling list. The equipped and costume slots are parented
            // to the panel instead, so they sit outside the scroll area.
            GameObject list = B.Go("Inventory", panel);
            inventory.InventoryScrollRect = list.AddComponent<ScrollRect>();
            B.Fill(inventory);

            inventory.InventorySlots = new InventorySlot[inventorySlotCount];
            for (int i = 0; i < inventorySlotCount; i++)
            {
                // Object names are one-based: index 0 is "Item Slot 1" and index 19 is "Item Slot
                // 20".
                inventory.InventorySlots[i] = Slot<InventorySlot>("Item Slot " + (i + 1), list);
                // Locked slots show a lock icon and offer the next five; UnlockSlot turns this call off.
                if (i >= 10)
                    inventory.InventorySlots[i].Button.onClick.AddPersistentListener(inventory.InitializeUnlockSlotDetails);
                else
                    inventory.InventorySlots[i].Icon.gameObject.SetActive(false);
            }
            // The order of this array fixes each equipped slot's index: 0 weapon, 1 armor, 2
            // accessory.
            string[] types = { "Weapon", "Armor", "Accessory" };
            inventory.EquipmentInventorySlots = new InventorySlot[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                inventory.EquipmentInventorySlots[i] = Slot<InventorySlot>("Equipped " + types[i], panel);
                // Like the first ten inventory slots, the equipped slots start with their icon
                // object inactive.
                inventory.EquipmentInventorySlots[i].Icon.gameObject.SetActive(false);
            }
            // There are four costume slots in the array, plus one separate equipped costume slot
            // that is not part of it.
            inventory.CostumeSlots = new CostumeSlot[4];
            for (int i = 0; i < inventory.CostumeSlots.Length; i++)
                inventory.CostumeSlots[i] = CostumeSlot("Costume Slot " + (i + 1), panel);
            inventory.EquippedCostumeSlot = CostumeSlot("Equipped Costume", panel);

            // The item details panel goes through SlotParts, so it is itself an InventorySlot with
            // its own frame, icon, stars and badges. It is created closed.
            InventorySlotDetailsPanel itemDetails = B.Make<InventorySlotDetailsPanel>("Item Details", panel, false);
            GameObject go = itemDetails.gameObject;
            // Equip gets no click handler here. Upgrade, sell and close call methods on the
            // details panel itself.
            itemDetails.EquipButton = B.Button("Item Equip", go);
            itemDetails.UpgradeButton = B.Button("Item Upgrade", go, itemDetails.UpgradeOnClick);
            B.Button("Item Sell", go, itemDetails.SellOnClick);
            B.Button("Close Item Details", go, itemDetails.Deactivate);
            SlotParts(itemDetails);
            B.Fill(itemDetails, "Button");
            inventory.InventorySlotDetails = itemDetails;

            // The costume details panel is created closed and, unlike the item panel, gets no slot
            // parts, only equip and close buttons.
            CostumeSlotDetailsPanel costumeDetails = B.Make<CostumeSlotDetailsPanel>("Costume Details", panel, false);
            costumeDetails.BandInventoryController = inventory;
            costumeDetails.EquipButton = B.Button("Costume Equip", costumeDetails.gameObject);
            B.Button("Close Costume Details", costumeDetails.gameObject, costumeDetails.Deactivate);
            B.Fill(costumeDetails, "Button");
            inventory.CostumeSlotDetails = costumeDetails;
        }

        /// <summary>An item slot: the button object itself, with frame, icon, stars, badges.</summary>
        static T Slot<T>(string name, GameObject parent) where T : InventorySlot
        {
            // The slot component goes on the button's own object, so the GetComponent on the next
            // line finds the Button that B.Button just made.
            T slot = B.Button(name, parent).gameObject.AddComponent<T>();
            slot.Button = slot.GetComponent<Button>();
            SlotParts(slot);
            return slot;
        }

        /// <summary>
        /// Inventory slots, the item details panel and the reward slot prefab all come through
        /// here. Each one gets the shared items list, a frame, an icon, an equipped icon, a "New"
        /// badge and five stars.
        /// </summary>
        static void SlotParts(InventorySlot slot)
        {
            slot.ItemInventoryList = items;
            slot.InventorySlotImage = B.Image("Frame", slot.gameObject);
            slot.Icon = B.Image("Icon", slot.gameObject);
            slot.EquippedIcon = B.Image("Equipped Icon", slot.gameObject, false);
            slot.NewNotification = B.Go("New", slot.gameObject, false);
            // Star objects use indices 0 to 4 and are named "Star 1" to "Star 5".
            slot.Stars = new GameObject[5];
            for (int i = 0; i < slot.Stars.Length; i++)
                slot.Stars[i] = B.Go("Star " + (i + 1), slot.gameObject, false);
        }

        static CostumeSlot CostumeSlot(string name, GameObject parent)
        {
            // Costume slots skip SlotParts, so they have no frame, stars or "New" badge, only the
            // two icons.
            CostumeSlot slot = B.Button(name, parent).gameObject.AddComponent<CostumeSlot>();
            slot.Button = slot.GetComponent<Button>();
            slot.BandInventoryController = inventory;
            slot.Icon = B.Image("Icon", slot.gameObject, false);
            slot.EquippedIcon = B.Image("Equipped Icon", slot.gameObject, false);
            B.Fill(slot);
            return slot;
        }

        /// <summary>
        /// The skills tab: two active and one passive equipped slot, five active and three passive
        /// skill panels (each with its locked row and an equip button).
        /// </summary>
        static void Skills(GameObject panel)
        {
            GameObject tab = B.Go("Skills", panel);
            skills.BandMenuController = band;
            skills.SkillEmptySprites = B.Sprites(4, "Empty Skill");
            // The two active equipped slots go in an array; the single passive slot is assigned on
            // its own.
            skills.EquippedActiveSkillSlots = new[] { SkillSlot("Active Skill Slot 1", tab), SkillSlot("Active Skill Slot 2", tab) };
            skills.EquippedPassiveSkillSlot = SkillSlot("Passive Skill Slot", tab);
            skills.Notification = B.Go("Skill Notification", tab, false);
            skills.ActiveSkillNotification = B.Go("New Active Skill", tab, false);
            skills.PassiveSkillNotification = B.Go("New Passive Skill", tab, false);
            // Active panels get level 5*i: 0, 5, 10, 15, 20. The first active panel's locked row
            // therefore reads "Level 0".
            skills.ActiveSkillSlotPanels = new SkillSlotPanel[5];
            for (int i = 0; i < 5; i++)
                skills.ActiveSkillSlotPanels[i] = SkillPanel("Active Skill " + (i + 1), tab, EquippedSkillsController.EquippedPlayerActiveSkillSuffix, 5 * i);
            skills.PassiveSkillSlotPanels = new SkillSlotPanel[3];
            // Passive panels use 5*(i+1): 5, 10, 15, so even the first one shows a non-zero level.
            for (int i = 0; i < 3; i++)
                skills.PassiveSkillSlotPanels[i] = SkillPanel("Passive Skill " + (i + 1), tab, EquippedSkillsController.EquippedPlayerPassiveSkillSuffix, 5 * (i + 1));
        }

        static EquippedSkillSlot SkillSlot(string name, GameObject parent)
        {
            EquippedSkillSlot slot = B.Button(name, parent).gameObject.AddComponent<EquippedSkillSlot>();
            slot.Button = slot.GetComponent<Button>();
            return B.Fill(slot);
        }

        /// <summary>
        /// The level is used only to build the locked row's text; it is not stored in any numeric
        /// field here.
        /// </summary>
        static SkillSlotPanel SkillPanel(string name, GameObject parent, string tag, int level)
        {
            SkillSlotPanel panel = B.Make<SkillSlotPanel>(name, parent);
            GameObject go = panel.gameObject;
            panel.BandMenuSkillsController = skills;
            panel.EquipmentTag = tag;
            panel.SkillsValuePanel = B.Go("Values", go);
            panel.SkillNameValueLabel = B.Text("Name", panel.SkillsValuePanel);
            panel.SkillDescriptionValueLabel = B.Text("Description", panel.SkillsValuePanel);
            panel.SkillEffectValueLabel = B.Text("Effect", panel.SkillsValuePanel);
            // The cooldown label sits inside its own row object under the values panel, not
            // directly in it.
            panel.SkillCooldownValueLabel = B.Text("Cooldown", B.Go("Cooldown Row", panel.SkillsValuePanel));
            panel.RequiredLevelValueLabel = B.Text("Required Level", B.Go("Locked Row", go), "Level " + level);
            panel.SkillButtonsPanel = B.Go("Buttons", go);
            // The equip button gets no handler here; its label is "EQUIP".
            panel.EquipButton = B.Button(name + " Equip", panel.SkillButtonsPanel, null, "EQUIP");
            return B.Fill(panel);
        }

        /// <summary>The DJ panel: one button a DJ skill; clicking an unequipped one equips it.</summary>
        static void Dj()
        {
            GameObject panel = Panel("DJ Panel");
            // The DJ toggle sits in the navigation bar and opens the DJ panel. Create calls
            // Navigation before Dj, so navigation is already set.
            Button open = B.Toggle("DJ", navigation, panel, true);
            // The DJs open once the first stage is cleared.
            TagButtonEnabler gate = open.gameObject.AddComponent<TagButtonEnabler>();
            gate.Button = open;
            gate.Active = true;
            // The tag is built from the first stage of the first district, the same string
            // Tutorial requires.
            gate.Tag = GameData.StageNames[0][0] + " Completed";
            MenuDjSkillsController dj = Add<MenuDjSkillsController>();
            dj.DjIcon = B.Image("DJ Icon", panel);
            dj.DjPreview = B.Image("DJ Preview", panel);
            dj.DjSkillDescriptionValueLabel = B.Text("DJ Description", panel);
            B.Fill(dj);
            dj.MenuDjSkillsButtons = new MenuDjSkillsButton[5];
            for (int i = 0; i < dj.MenuDjSkillsButtons.Length; i++)
            {
                Button button = B.Button("DJ " + (i + 1), panel);
                MenuDjSkillsButton djButton = button.gameObject.AddComponent<MenuDjSkillsButton>();
                // Index matches the button's position in MenuDjSkillsButtons.
                djButton.Index = i;
                djButton.Button = button;
                // The label is taken from the button's first child, so this relies on B.Button
                // placing its Text there.
                djButton.Label = button.transform.GetChild(0).GetComponent<Text>();
                // The five descriptions differ only in the number: index 2 gives "DJ 3: a blast
                // that hits every enemy on the stage."
                djButton.Description = "DJ " + (i + 1) + ": a blast that hits every enemy on the stage.";
                djButton.DjIconSprite = B.Sprite("DJ Icon " + (i + 1));
                djButton.DjPreviewSprite = B.Sprite("DJ Preview " + (i + 1));
                dj.MenuDjSkillsButtons[i] = djButton;
            }
        }
    }
}
