/*
 * Builds the menu scene's shop panel and its children by hand. Shop() first hands the static shop
 * controller the shared menu controllers, sprite sets and a new panel, then creates under that
 * panel the tab buttons, member buttons, equipment, costume and premium offers and the refresh
 * timer, each wired back to the shop. Offer and Stars are helpers that Shop calls for the
 * equipment and premium offers; Offer reads the static inventory and shop fields, so those must be
 * set before Shop runs.
 */
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class MenuScene
    {
        /// <summary>
        /// The shop panel (ShopController.Initialize opens it): tabs, member buttons, the three
        /// equipment offers, two costume offers, a gem-priced offer and the refresh countdown.
        /// </summary>
        static void Shop()
        {
            shop.GemShopController = gems;
            shop.SoundEffectsController = sfx;
            shop.BandInventoryController = inventory;
            shop.MenuCharacterController = characters;
            shop.CoinController = coins;
            shop.MessagePanel = message;
            shop.ItemInventoryList = items;
            shop.CharacterTypeIcons = B.Sprites(4, "Member Icon");
            shop.CostumeWindowPanelSprites = B.Sprites(4, "Costume Window");
            shop.ShopPanel = Panel("Shop Panel");
            GameObject panel = shop.ShopPanel;
            B.Fill(shop);

            string[] tabs = { "Weapon Tab", "Armor Tab", "Accessory Tab", "Costume Tab" };
            shop.ShopItemTypeButtons = new ShopItemTypeButtons[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                Button button = B.Button(tabs[i], panel);
                ShopItemTypeButtons tab = button.gameObject.AddComponent<ShopItemTypeButtons>();
                tab.Button = button;
                // Takes the label from the button's first child, so it depends on B.Button placing
                // its Text at child index 0.
                tab.Label = button.transform.GetChild(0).GetComponent<Text>();
                shop.ShopItemTypeButtons[i] = tab;
            }
            // Index 3 is "Costume Tab", so only the costume tab gets this extra listener, which
            // calls SetCostumePanel.
            shop.ShopItemTypeButtons[3].Button.onClick.AddPersistentListener(shop.SetCostumePanel);

            shop.CharacterTypeButtons = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                // Copies the loop variable, since a lambda that captured i would share one
                // variable and every button would pass 4.
                int index = i;
                shop.CharacterTypeButtons[i] = B.Button("Shop " + PlayerCharacter.CharacterNames[i], panel, () => shop.SetCurrentCharacter(index));
            }

            shop.WeaponEquipmentShopPanel = Offer("Weapon", panel);
            shop.ArmorEquipmentShopPanel = Offer("Armor", panel);
            shop.AccessoryEquipmentShopPanel = Offer("Accessory", panel);

            shop.CostumePanels = new CostumePanel[2];
            for (int i = 0; i < shop.CostumePanels.Length; i++)
            {
                CostumePanel offer = B.Make<CostumePanel>("Costume Offer " + (i + 1), panel);
                offer.BandInventoryController = inventory;
                offer.ShopController = shop;
                // The offer is declared inside the loop body, so each buy button's lambda keeps
                // its own panel.
                offer.BuyButton = B.Button("Buy Costume " + (i + 1), offer.gameObject, () => shop.InitializeBuyCostume(offer)).gameObject;
                offer.OwnedIcon = B.Go("Owned", offer.gameObject, false);
                B.Fill(offer);
                shop.CostumePanels[i] = offer;
            }

            PremiumItemShopPanel premium = B.Make<PremiumItemShopPanel>("Premium Offer", panel);
            premium.ShopController = shop;
            // The single premium offer is fixed at item type index 0, rank 2 and 100 gems, and it
            // is the only entry in PremiumItemShopPanels.
            premium.ItemTypeIndex = 0;
            premium.Rank = 2;
            premium.GemCost = 100;
            premium.Stars = Stars(premium.gameObject);
            B.Fill(premium);
            B.Button("Buy Premium", premium.gameObject, premium.InitializeBuyItem);
            shop.PremiumItemShopPanels = new[] { premium };

            shop.RefreshTimer = B.Make<RefreshTimer>("Refresh Timer", panel);
            shop.RefreshTimer.ShopController = shop;
            shop.RefreshTimer.TimerValueLabel = B.Text("Refresh Time", shop.RefreshTimer.gameObject);
        }

        /// <summary>
        /// Creates an equipment offer with the band inventory and five stars; its buy button passes
        /// that same offer to shop.InitializeBuyItem.
        /// </summary>
        static EquipmentShopPanel Offer(string type, GameObject parent)
        {
            EquipmentShopPanel offer = B.Make<EquipmentShopPanel>(type + " Offer", parent);
            offer.BandInventoryController = inventory;
            offer.Stars = Stars(offer.gameObject);
            B.Fill(offer);
            B.Button("Buy " + type, offer.gameObject, () => shop.InitializeBuyItem(offer));
            return offer;
        }

        static GameObject[] Stars(GameObject parent)
        {
            // Always makes five star objects, "Star 1" to "Star 5", each created with false as the
            // third argument to B.Go.
            GameObject[] stars = new GameObject[5];
            for (int i = 0; i < stars.Length; i++)
                stars[i] = B.Go("Star " + (i + 1), parent, false);
            return stars;
        }
    }
}
