/*
 * Builds the gauntlet panel and the shop tutorial, the last two areas Create sets up. Gauntlet
 * connects the gauntlet controller to gauntletButton from Navigation, to the map, coin, gem, item
 * and message objects, and to the shared reward slot prefab, and sets its prices, texts and reward
 * tiers. Tutorial builds its own tree under the canvas: a tag gate, a stage segment whose start
 * event shows the first panel, and two buttons that chain into the shop button, the band button
 * and the first inventory slot. It therefore needs the shop, band and inventory parts built first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class MenuScene
    {
        /// <summary>
        /// The gauntlet panel: tries and timer, the leaderboard, the four member previews, the reward
        /// panel a finished run opens, the one-time intro dialogue and a first-time help pop-up.
        /// </summary>
        static void Gauntlet()
        {
            GameObject panel = Panel("Gauntlet Panel");
            // Three listeners are added in order: show the panel, ShowCharacters, then ShowIntro.
            gauntletButton.onClick.AddPersistentListener(() => panel.SetActive(true));
            gauntletButton.onClick.AddPersistentListener(gauntlet.ShowCharacters);
            gauntletButton.onClick.AddPersistentListener(gauntlet.ShowIntro);
            // Child 0 is taken to be the close toggle that Panel adds right after creating the
            // panel. Closing through it also turns the character previews off.
            panel.transform.GetChild(0).GetComponent<Button>().onClick.AddPersistentListener(gauntlet.DisableCharacterPreviews);
            gauntlet.gauntletButton = gauntletButton;
            gauntlet.GauntletPanel = panel;
            gauntlet.mapController = map;
            gauntlet.CoinController = coins;
            gauntlet.GemShopController = gems;
            gauntlet.ItemInventoryList = items;
            gauntlet.MessagePanel = message;
            // GemCost is set before the message is built, so the text reads "Get 3 more tries for
            // 50 gems?". Building the string first would bake in the field's earlier value.
            gauntlet.GemCost = 50;
            // The member is named by a string, so the compiler does not check it against the
            // controller's members.
            B.Set(gauntlet, "noTriesLeftMessage", "Get 3 more tries for " + gauntlet.GemCost + " gems?");
            B.Set(gauntlet, "noMoreTriesLeftTitle", "NO TRIES LEFT");
            gauntlet.RankPerCount = new[] { 0, 1, 2 };
            gauntlet.itemRank = new[] { 1, 1, 2, 3 };
            gauntlet.ZombieGauntletRewardsTier = new[] { new ZombieGauntletRewardTier { ItemCount = 1 }, new ZombieGauntletRewardTier { ItemCount = 2, GemCount = 5 } };
            gauntlet.DialogueParagraphs = new[]
            {
                new DialogueParagraph { Paragraph = "Welcome to the gauntlet: wave after wave, no time limit." },
                new DialogueParagraph { Paragraph = "Three tries a day. The further you get, the better the loot." },
            };
            // Each label names both the Text object and the member. For example, "TryCount" gives
            // an object "TryCount" and the member "TryCountValueLabel".
            foreach (string label in new[] { "TopScore", "Timer", "TryCount", "PlayerHighScore", "PlayerName", "PlayerRank" })
                B.Set(gauntlet, label + "ValueLabel", B.Text(label, panel));
            gauntlet.playerImageIcon = B.Image("Player Picture", panel);
            B.Button("Enter Gauntlet", panel, gauntlet.HasTry, "START");
            B.Button("Leaderboard", panel, gauntlet.ProcessLoadScores);
            gauntlet.LeaderBoardPlayerParent = B.Go("Leaderboard Rows", panel);
            // The row prefab is built under the prefabs object, not the panel. The player list
            // starts empty.
            gauntlet.LeaderBoardPlayerPrefab = B.Fill(B.Make<LeaderBoardPlayerPanel>("Leaderboard Row", prefabs));
            gauntlet.LeaderBoardPlayers = new List<LeaderBoardPlayer>();

            // The reward panel is nested in the gauntlet panel, created closed, with its own close
            // toggle from Panel.
            gauntlet.GauntletRewardPanel = Panel("Gauntlet Reward", panel);
            gauntlet.ItemRewardParent = B.Go("Reward Items", gauntlet.GauntletRewardPanel);
            gauntlet.CoinRewardValueLabel = B.Text("Reward Chips", gauntlet.GauntletRewardPanel);
            gauntlet.GemRewardValueLabel = B.Text("Reward Gems", gauntlet.GauntletRewardPanel);
            // This is the same cached prefab the roadie reward panel gets.
            gauntlet.MenuRewardInventorySlotPrefab = RewardSlotPrefab();

            // Four hidden previews are created, each given the shared players array.
            gauntlet.CharacterPreviews = new MenuCharacterPreviews[4];
            for (int i = 0; i < 4; i++)
            {
                gauntlet.CharacterPreviews[i] = B.Make<MenuCharacterPreviews>("Gauntlet Preview " + (i + 1), panel, false);
                gauntlet.CharacterPreviews[i].PlayerCharacters = players;
            }

            GameObject help = B.Go("Gauntlet Help Panel", panel, false);
            Button closeHelp = B.Toggle("Close Gauntlet Help", help, help, false);
            // GetComponent runs inside the lambda at click time, after TimeScaleUtil has been
            // added on the next line. On close it sets the time scale back to 1.
            closeHelp.onClick.AddPersistentListener(() => help.GetComponent<TimeScaleUtil>().SetTimeScale(1f));
            help.AddComponent<TimeScaleUtil>();
            TutorialFirstTimePopUp popUp = B.Make<TutorialFirstTimePopUp>("Gauntlet First Time", panel);
            popUp.TutorialPanel = help;
            // The pop-up's button is the toggle that opens the help panel.
            popUp.TutorialButton = B.Toggle("Gauntlet Help", panel, help, true).gameObject;
        }

        /// <summary>
        /// The shop tutorial: once the first stage is cleared (and until it is done) a menu segment
        /// runs its event, which opens the tutorial panel: a free weapon from the shop, then chips
        /// for its first upgrade.
        /// </summary>
        static void Tutorial()
        {
            GameObject root = B.Go("Shop Tutorial", canvas);
            TagActivation once = root.AddComponent<TagActivation>();
            once.Tag = "Shop Tutorial Done";
            once.Active = false;
            TagRequirement cleared = root.AddComponent<TagRequirement>();
            // This is the same tag string as the DJ gate: the first stage's name followed by "
            // Completed".
            cleared.Tag = GameData.StageNames[0][0] + " Completed";

            // The segment starts inactive; the gate below switches it on when its requirements
            // hold.
            MenuStageSegment segment = B.Make<MenuStageSegment>("Shop Tutorial Segment", root, false);
            ActivateAwakeEvent gate = root.AddComponent<ActivateAwakeEvent>();
            // Only the cleared-stage requirement is checked here. The done tag is handled
            // separately by the TagActivation on the root.
            gate.Requirements = new Requirements { RequirementsToCheck = new Requirement[] { cleared } };
            gate.GameObjectActives = new[] { new GameObjectActive { GameObjectToModify = segment.gameObject, Active = true } };

            GameObject buyPanel = B.Go("Shop Tutorial Panel", root, false);
            B.Text("Shop Tutorial Text", buyPanel, "Your first weapon is on the house!");
            GameObject upgradePanel = B.Go("Upgrade Tutorial Panel", root, false);
            B.Text("Upgrade Tutorial Text", upgradePanel, "Here are some chips: upgrade your new weapon.");

            Button free = B.Button("Tutorial Free Weapon", buyPanel);
            ButtonOnClickInvoker openShop = free.gameObject.AddComponent<ButtonOnClickInvoker>();
            openShop.ButtonToInvoke = shopButton;
            MenuShopTutorialButtonOnClickInvoker buy = free.gameObject.AddComponent<MenuShopTutorialButtonOnClickInvoker>();
            buy.ShopController = shop;
            buy.EquipShopPanel = shop.WeaponEquipmentShopPanel;
            buy.ButtonToInvoke = bandButton;
            // On click, the free button runs four steps in order: invoke the shop button, run the
            // tutorial buy invoker (which holds the band button), hide the buy panel, then show
            // the upgrade panel.
            free.onClick.AddPersistentListener(openShop.OnClick);
            free.onClick.AddPersistentListener(buy.OnClick);
            free.onClick.AddPersistentListener(() => buyPanel.SetActive(false));
            free.onClick.AddPersistentListener(() => upgradePanel.SetActive(true));

            Button chips = B.Button("Tutorial Get Chips", upgradePanel);
            MenuShopUpgradeButtonOnClickInvoker gift = chips.gameObject.AddComponent<MenuShopUpgradeButtonOnClickInvoker>();
            gift.CoinController = coins;
            // The gift amount is computed once, at build time, from a default-constructed Item.
            gift.Value = BandInventoryController.GetUpgradeCost(new Item());
            // Index 0 must already exist, so Band (and through it Inventory) has to run before
            // Tutorial.
            gift.ButtonToInvoke = inventory.InventorySlots[0].Button;
            PlayerPrefsBoolSetter done = chips.gameObject.AddComponent<PlayerPrefsBoolSetter>();
            // Copying once.Tag keeps the tag this button sets equal to the one the root checks.
            done.Tag = once.Tag;
            done.Value = 1;
            chips.onClick.AddPersistentListener(gift.OnClick);
            chips.onClick.AddPersistentListener(done.SetTag);
            // After the gift and the tag, the whole tutorial tree is hidden.
            chips.onClick.AddPersistentListener(() => root.SetActive(false));

            InGameEvent step = segment.gameObject.AddComponent<InGameEvent>();
            step.StageSegment = segment;
            MenuShopTutorialEventEnding1 show = segment.gameObject.AddComponent<MenuShopTutorialEventEnding1>();
            show.MenuShopBuyTutorialPanel = buyPanel;
            step.EventStartActions = new EventAction[] { show };
            // The endings list is an empty array, not null.
            step.EventEndings = new EventAction[0];
            segment.InGameEvents = new[] { step };
            segment.InitializeAtStart = true;
            segment.MenuArchitectGetter = segment.gameObject.AddComponent<MenuArchitectGetter>();
            // The getter receives the same array instance as the segment, not a copy.
            segment.MenuArchitectGetter.InGameEvents = segment.InGameEvents;
        }
    }
}
