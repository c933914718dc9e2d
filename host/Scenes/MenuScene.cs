/*
 * Create builds the whole menu scene in code. It resets the static state; builds the camera, the
 * manager with MenuArchitect, the canvas and the message panel; then calls the area builders in a
 * fixed order. Each builder stores what it creates in static fields and later builders read them,
 * so the order matters. Settings comes before Navigation; Navigation before Band, Dj and Gauntlet;
 * Band and Shop before Tutorial. Add registers controllers in a list that becomes arch.Controllers
 * in registration order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>
    /// The "Menu" scene: a "Game Manager" object with MenuArchitect and every menu controller, and a
    /// canvas with the main screen (top bar, map, roadies, navigation) and the panels each menu area
    /// opens. Buttons call what the inspector wires; the object names are what a typed click uses.
    /// The areas are built in the other MenuScene*.cs files.
    /// </summary>
    public static partial class MenuScene
    {
        /// <summary>
        /// These fields are shared by the partial class files. They are null until Create assigns
        /// them and keep their values between calls.
        /// </summary>
        static MenuArchitect arch;
        static GameObject manager, canvas, prefabs, topBar, settings, navigation, cameraObject;
        static MessagePanel message;
        static SoundEffectsController sfx;
        static MenuCoinController coins;
        static GemShopController gems;
        static ItemInventoryList items;
        static CostumeInventoryList costumes;
        static PlayerCharacter[] players;
        static ShopController shop;
        static BandMenuController band;
        static BandInventoryController inventory;
        static MenuCharacterController characters;
        static BandMenuSkillsController skills;
        static MapController map;
        static GauntletMenuController gauntlet;
        static Button shopButton, bandButton, gauntletButton;
        /// <summary>
        /// The list is reused across calls, which is why Create clears it first.
        /// </summary>
        static readonly List<Controller> controllers = new List<Controller>();

        public static void Create()
        {
            // Clearing the list and the prefab cache keeps a second Create from carrying over
            // controllers or a reward slot from the previous build.
            controllers.Clear();
            rewardSlot = null;
            prefabs = B.Prefabs();
            items = GameData.Items();
            costumes = GameData.Costumes();
            players = Characters.Players(prefabs);

            cameraObject = B.Go("Main Camera");
            // The "MainCamera" tag is what Unity's Camera.main looks for.
            cameraObject.tag = "MainCamera";
            cameraObject.AddComponent<Camera>();
            AudioSource music = cameraObject.AddComponent<AudioSource>();
            music.clip = B.Clip("Menu Music", 120f);

            // The hub comes first so its Start (which initializes the controllers) runs before the
            // Starts of the panels that rely on it.
            manager = B.Go("Game Manager");
            arch = manager.AddComponent<MenuArchitect>();
            canvas = B.Make<Canvas>("Canvas").gameObject;
            // The message panel is made before the builders because TopBar, Inventory, Gauntlet,
            // Map and Roadies all take it.
            message = MessagePanel();

            // sfx has to exist before Settings, which assigns sfx.Slider.
            sfx = manager.AddComponent<SoundEffectsController>();
            sfx.AudioSource = manager.AddComponent<AudioSource>();
            BackgroundMusicController musicController = manager.AddComponent<BackgroundMusicController>();
            musicController.AudioSource = music;
            arch.SoundEffectsController = sfx;
            arch.BackgroundMusicController = musicController;
            arch.SceneTransitionController = B.Transition(manager, canvas);
            arch.InputController = manager.AddComponent<InputController>();
            arch.DialogueController = B.Dialogue(manager, canvas, arch);
            arch.TutorialController = manager.AddComponent<TutorialController>();
            arch.TutorialController.TutorialPointer = B.Make<TutorialPointer>("Tutorial Pointer", canvas, false);
            arch.TutorialController.TutorialPointer.MovementDuration = 1f;
            arch.TutorialController.TutorialPointer.TutorialPointAnimation = B.Go("Tap Effect", prefabs);
            // SceneController is the first controller registered, so it comes first in
            // arch.Controllers.
            arch.SceneController = Add<SceneController>();
            arch.DefaultOpenWindowAudioClip = B.Clip("Open Window");
            // Settings must run before Navigation, because Navigation's settings toggle targets
            // the field set here.
            Settings(musicController);

            // TopBar fills topBar, coins and gems, which Stats, Inventory and Gauntlet read later.
            TopBar();
            // These components are added before any builder that reads them; Navigation already
            // binds shop.Initialize.
            shop = manager.AddComponent<ShopController>();
            inventory = manager.AddComponent<BandInventoryController>();
            band = manager.AddComponent<BandMenuController>();
            characters = manager.AddComponent<MenuCharacterController>();
            skills = manager.AddComponent<BandMenuSkillsController>();
            map = manager.AddComponent<MapController>();
            gauntlet = manager.AddComponent<GauntletMenuController>();
            Navigation();
            Stats();
            // band, map and gauntlet are registered by hand just before their builders, which
            // fixes their places in the list.
            controllers.Add(band);
            Band();
            Shop();
            Dj();
            controllers.Add(map);
            Map();
            Roadies();
            controllers.Add(gauntlet);
            Gauntlet();
            Tutorial();
            // ToArray copies the list at the end of Create, so only controllers registered before
            // this point reach arch.
            arch.BandInventortController = inventory;
            arch.Controllers = controllers.ToArray();
        }

        /// <summary>
        /// Each call appends to controllers, so the order of calls across the builders is the order
        /// of arch.Controllers.
        /// </summary>
        static T Add<T>() where T : Controller
        {
            T controller = manager.AddComponent<T>();
            controllers.Add(controller);
            return controller;
        }

        /// <summary>A panel under the canvas, closed, with a close button named "Close &lt;name&gt;".</summary>
        static GameObject Panel(string name, GameObject parent = null)
        {
            // The panel defaults to the canvas as parent. For example, Panel("Level Up") gets a
            // close toggle named "Close Level Up".
            GameObject panel = B.Go(name, parent ?? canvas, false);
            B.Toggle("Close " + name, panel, panel, false);
            return panel;
        }

        static MessagePanel MessagePanel()
        {
            // The message panel is created closed; OK and No both deactivate it.
            MessagePanel panel = B.Make<MessagePanel>("Message Panel", canvas, false);
            GameObject go = panel.gameObject;
            panel.TitleValueLabel = B.Text("Message Title", go);
            panel.MessageValueLabel = B.Text("Message Text", go);
            panel.OkButton = B.Button("Message OK", go, panel.Deactivate, "OK");
            panel.ChoicePanel = B.Go("Choice Panel", go, false);
            // Yes is given no handler here and is labelled "OK".
            panel.YesButton = B.Button("Message Yes", panel.ChoicePanel, null, "OK");
            panel.NoButton = B.Button("Message No", panel.ChoicePanel, panel.Deactivate, "CANCEL");
            return panel;
        }

        /// <summary>Volume sliders (their value changes call SetVolumeFromSlider) and the debug buttons.</summary>
        static void Settings(BackgroundMusicController music)
        {
            // The chained assignment also stores the panel in settings for Navigation.
            GameObject panel = settings = Panel("Settings");
            music.Slider = B.Make<Slider>("Music Volume", panel);
            // The slider's float is discarded; SetVolumeFromSlider is called with no argument.
            music.Slider.onValueChanged.AddPersistentListener(value => music.SetVolumeFromSlider());
            sfx.Slider = B.Make<Slider>("Sound Volume", panel);
            sfx.Slider.onValueChanged.AddPersistentListener(value => sfx.SetVolumeFromSlider());
            // The only test button clears progress through arch.DeletePlayerPrefs.
            arch.TestButtons = new[] { B.Button("Delete Progress", panel, arch.DeletePlayerPrefs).gameObject };
        }

        /// <summary>Chips, gems, energy, the ad button, and the chip and gem shops they open.</summary>
        static void TopBar()
        {
            // topBar is kept so Stats can add its labels to the same bar.
            GameObject bar = topBar = B.Go("Top Bar", canvas);
            coins = Add<MenuCoinController>();
            coins.SoundEffectsController = sfx;
            coins.MessagePanel = message;
            coins.CoinValueLabel = B.Text("Chips", bar);
            coins.CoinShopPanel = Panel("Chip Shop");
            B.Fill(coins);
            B.Button("Add Chips", bar, coins.OpenShopPanel, "+");

            gems = Add<GemShopController>();
            gems.SoundEffectsController = sfx;
            gems.MessagePanel = message;
            gems.CurrentGemValueLabel = B.Text("Gems", bar);
            gems.GemShopPanel = Panel("Gem Shop");
            // Products are sized from GemProductIds, so GemProductValues needs at least as many
            // entries.
            gems.GemProducts = new GemProduct[GameData.GemProductIds.Length];
            for (int i = 0; i < gems.GemProducts.Length; i++)
            {
                // The index is copied so each buy button passes its own product index.
                int index = i;
                gems.GemProducts[i] = new GemProduct
                {
                    Id = GameData.GemProductIds[i], Value = GameData.GemProductValues[i],
                    priceLabel = B.Text("Gem Price " + (i + 1), gems.GemShopPanel),
                };
                B.Button("Buy Gems " + (i + 1), gems.GemShopPanel, () => gems.BuyGem(index), GameData.GemProductValues[i] + " GEMS");
            }
            B.Button("Restore Purchases", gems.GemShopPanel, gems.RestorePurchases);
            B.Fill(gems);
            B.Button("Add Gems", bar, gems.OpenGemShop, "+");

            CoinShopController coinShop = Add<CoinShopController>();
            coinShop.GemShopController = gems;
            coinShop.CoinController = coins;
            // The two chip packs produce labels such as "1000 CHIPS" and "6000 CHIPS" from the
            // Coin values.
            coinShop.GemCostPerCoins = new[] { new GemCostPerCoin { GemCost = 10, Coin = 1000 }, new GemCostPerCoin { GemCost = 50, Coin = 6000 } };
            for (int i = 0; i < coinShop.GemCostPerCoins.Length; i++)
            {
                int index = i;
                B.Button("Buy Chips " + (i + 1), coins.CoinShopPanel, () => coinShop.BuyCoin(index), coinShop.GemCostPerCoins[i].Coin + " CHIPS");
            }

            MenuAdWatchGemController ads = Add<MenuAdWatchGemController>();
            ads.GemShopController = gems;
            ads.MessagePanel = message;
            ads.GemReward = 5;
            ads.MenuGemAdPanel = Panel("Ad Reward");
            ads.GemRewardValueLabel = B.Text("Ad Reward Gems", ads.MenuGemAdPanel);
            ads.AdButton = B.Button("Watch Ad", bar, () => ads.ShowAd());
            B.Make<TestAds>("Ads").GameId = "menu-game-id";

            EnergyController energy = Add<EnergyController>();
            energy.GemShopController = gems;
            energy.MessagePanel = message;
            energy.GemCost = 20;
            energy.MaxEnergy = 5;
            energy.DurationPerEnergyInSeconds = 300f;
            energy.EnergyValueLabel = B.Text("Energy", bar);
            energy.EnergyTimerPanel = B.Go("Energy Timer Panel", bar, false);
            energy.EnergyTimerValueLabel = B.Text("Energy Timer", energy.EnergyTimerPanel);
            // Energy and gems are also handed to arch.
            arch.EnergyController = energy;
            arch.GemShopController = gems;
        }

        /// <summary>The main screen's buttons that open the band, shop, DJ, gauntlet and settings panels.</summary>
        static void Navigation()
        {
            GameObject nav = navigation = B.Go("Navigation", canvas);
            bandButton = B.Button("Band", nav);
            // shop.Initialize is bound when the button is built, so shop must already exist.
            shopButton = B.Button("Shop", nav, shop.Initialize);
            gauntletButton = B.Button("Gauntlet", nav);
            // The settings toggle opens the panel that Settings stored earlier.
            B.Toggle("Settings", nav, settings, true);
            // The gauntlet opens from level 2.
            LevelButtonEnabler gate = gauntletButton.gameObject.AddComponent<LevelButtonEnabler>();
            gate.Button = gauntletButton;
            gate.Active = true;
            gate.Level = 2;
        }

        /// <summary>Level, experience stars and the level-up notice.</summary>
        static void Stats()
        {
            BandStatsController stats = Add<BandStatsController>();
            GameObject bar = topBar;
            stats.BandMenuSkillsController = skills;
            stats.LevelNotificationValueLabel = B.Text("Level", bar);
            // The number of star images comes from BandStatsController.StarPerLevel, and each one
            // starts hidden.
            stats.ExpStars = new Image[BandStatsController.StarPerLevel];
            for (int i = 0; i < stats.ExpStars.Length; i++)
                stats.ExpStars[i] = B.Image("Exp Star " + (i + 1), bar, false);
            stats.LevelUpNotificationPanel = Panel("Level Up");
            stats.LevelUpLevelLabel = B.Text("Level Up Level", stats.LevelUpNotificationPanel);
            stats.LevelUpNotificationValueLabel = B.Text("Level Up Notes", stats.LevelUpNotificationPanel);
        }
    }
}
