/*
 * Builds the map area, the stage panel it opens, and the roadie errand area, and supplies the
 * reward slot prefab shared with the gauntlet. Map creates one DistrictButton per stage list in
 * GameData plus a trailing coming-soon district. Each district owns a hidden group of StageButtons
 * inside the single stage panel; Stage builds those buttons. Roadies sets up a RoadieController
 * with destination pickers, a skip panel, a reward panel and two timer buttons. RewardSlotPrefab
 * builds its slot once per Create and returns the cached slot after that.
 */
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class MenuScene
    {
        /// <summary>
        /// The map on the main screen: a button a district (the first open, the later ones locked
        /// until the one before is cleared, the last one "coming soon"), and the stage panel with
        /// each district's stage group, the confirm and close buttons.
        /// </summary>
        static void Map()
        {
            GameObject area = B.Go("Map", canvas);
            // The transition controller is read from arch, which Create filled in before calling
            // Map.
            map.MenuArchitect = arch;
            map.SceneTransitionController = arch.SceneTransitionController;
            map.SoundEffectsController = sfx;
            map.StagePanel = B.Make<StagePanel>("Stage Panel", canvas, false);
            GameObject stagePanel = map.StagePanel.gameObject;
            map.StagePanel.Animator = stagePanel.AddComponent<Animator>();
            map.StagePanel.TitleValueLabel = B.Text("District Name", stagePanel);
            map.MenuPanel = B.Make<MenuPanel>("Map Panel", area);
            map.MenuPanel.Animator = map.MenuPanel.gameObject.AddComponent<Animator>();
            map.ConfirmButton = B.Button("Confirm Stage", stagePanel, map.ConfirmStage, "PLAY");
            // Confirm starts non-interactable.
            map.ConfirmButton.interactable = false;
            Button close = B.Button("Close Stage Panel", stagePanel, map.ExitStagePanel);
            // The exit animation ends with the panel hidden.
            close.onClick.AddPersistentListener(() => stagePanel.SetActive(false));
            map.LoadingPanel = B.Go("Loading", canvas, false);
            map.UnlockDistrictPanel = Panel("District Unlocked");
            map.UnlockDistrictIcon = B.Image("Unlocked District", map.UnlockDistrictPanel);
            map.CurrentStageIndicator = B.Go("Current Stage", stagePanel, false);
            // The new-DJ notice is parented to the navigation bar, not to the map.
            map.NewDjSkillNotificationIcon = B.Go("New DJ", navigation, false);
            // The camera controller goes on the main camera object from Create.
            map.CameraController = cameraObject.AddComponent<CameraController>();
            B.Fill(map);

            string[][] stages = GameData.StageNames;
            // The array has one more entry than there are stage lists, for the coming-soon
            // district.
            map.DistrictButtons = new DistrictButton[stages.Length + 1];
            // The bound is inclusive. With 3 stage lists, d runs 0 to 3. Districts 0 to 2 are
            // available and district 3 is the coming-soon one.
            for (int d = 0; d <= stages.Length; d++)
            {
                // DistrictNames needs at least stages.Length + 1 entries, because it is indexed up
                // to d == stages.Length.
                Button button = B.Button("District " + (d + 1), area, null, GameData.DistrictNames[d]);
                DistrictButton district = button.gameObject.AddComponent<DistrictButton>();
                button.onClick.AddPersistentListener(district.OnClick);
                district.DistrictName = GameData.DistrictNames[d];
                district.Index = d;
                // Only the last district, where d == stages.Length, comes out unavailable.
                district.IsAvailable = d < stages.Length;
                // Locked districts open when the one before is cleared; the unavailable one can
                // always be tapped for its notice.
                button.interactable = d == 0 || !district.IsAvailable;
                district.Button = button;
                district.MessagePanel = message;
                district.MapController = map;
                district.StagePanel = stagePanel;
                // Each district gets its own hidden stage group inside the shared stage panel.
                district.StageButtonGroup = B.Go("Stage Group " + (d + 1), stagePanel, false);
                district.DistrictSprite = B.Sprite(district.DistrictName);
                B.Fill(district);
                // The coming-soon district gets a one-element list holding
                // GameData.ComingSoonStage.
                string[] names = district.IsAvailable ? stages[d] : new[] { GameData.ComingSoonStage };
                district.StageButtons = new StageButton[names.Length];
                for (int s = 0; s < names.Length; s++)
                    district.StageButtons[s] = Stage(names[s], "Stage " + (d + 1) + "-" + (s + 1), s, district.StageButtonGroup);
                map.DistrictButtons[d] = district;
            }
        }

        static StageButton Stage(string sceneName, string name, int index, GameObject group)
        {
            // Substring(6) strips the "Stage " prefix, so "Stage 2-3" is labelled "2-3". This
            // relies on that name format.
            Button button = B.Button(name, group, null, name.Substring(6), false);
            StageButton stage = button.gameObject.AddComponent<StageButton>();
            button.onClick.AddPersistentListener(stage.OnClick);
            stage.StageName = sceneName;
            // StageIndex is one-based: the first stage in a group gets 1.
            stage.StageIndex = index + 1;
            stage.Button = button;
            stage.MapController = map;
            stage.Icon = B.Image("Icon", stage.gameObject);
            stage.StarAnimator = B.Make<Animator>("Stars", stage.gameObject, false);
            stage.Stars = Stars(stage.StarAnimator.gameObject);
            return B.Fill(stage);
        }

        /// <summary>
        /// Two roadie buttons on the main screen, the destination picker, the skip panel and the
        /// reward panel.
        /// </summary>
        static void Roadies()
        {
            // The roadie controller is added and registered by hand, so it comes after map in
            // arch.Controllers.
            RoadieController roadies = manager.AddComponent<RoadieController>();
            controllers.Add(roadies);
            roadies.MenuArchitect = arch;
            roadies.SkipGemCostPerHour = 10;
            roadies.RoadieDestinationPickerPanelGroup = Panel("Roadie Destinations");
            roadies.RoadieSkipPanel = B.Go("Roadie Skip", canvas, false);
            roadies.SkipRemainingTimeValueLabel = B.Text("Skip Time Left", roadies.RoadieSkipPanel);
            roadies.SkipGemCostValueLabel = B.Text("Skip Gem Cost", roadies.RoadieSkipPanel);
            B.Button("Skip Errand", roadies.RoadieSkipPanel, roadies.InitializeSkip, "SKIP");
            B.Button("Close Roadie Skip", roadies.RoadieSkipPanel, roadies.CloseRoadieErrandSkipPanel);

            RoadieDestination[] destinations =
            {
                new RoadieDestination { Name = "Record Store", SuccessCount = 2, FailureChance = 0, ErrandDurationInHours = 1f, RetrieveGemCost = 20 },
                new RoadieDestination { Name = "Warehouse", SuccessCount = 3, FailureChance = 40, ErrandDurationInHours = 4f, RetrieveGemCost = 50 },
            };
            // One picker panel is made per destination, in array order.
            roadies.RoadieDestinationPickerPanels = new RoadieDestinationPickerPanel[destinations.Length];
            for (int i = 0; i < destinations.Length; i++)
            {
                RoadieDestinationPickerPanel picker = B.Make<RoadieDestinationPickerPanel>("Destination " + (i + 1), roadies.RoadieDestinationPickerPanelGroup);
                picker.RoadieController = roadies;
                picker.RoadieDestination = destinations[i];
                B.Fill(picker);
                // The send button's name includes the destination, e.g. "Send To Warehouse".
                B.Button("Send To " + destinations[i].Name, picker.gameObject, picker.OnClick);
                roadies.RoadieDestinationPickerPanels[i] = picker;
            }

            RoadieRewardPanel reward = B.Make<RoadieRewardPanel>("Errand Reward", canvas, false);
            reward.RoadieController = roadies;
            reward.ItemInventoryList = items;
            // The first caller builds the prefab; later callers get the cached one.
            reward.MenuRewardInventorySlotPrefab = RewardSlotPrefab();
            reward.ItemRewardParent = B.Go("Errand Items", reward.gameObject);
            reward.RetrieveButton = B.Button("Retrieve Items", reward.gameObject, reward.InitializeRetrieve).gameObject;
            B.Button("Close Errand Reward", reward.gameObject, reward.Deactivate);
            B.Fill(reward);
            roadies.RoadieRewardPanel = reward;

            GameObject area = B.Go("Roadies", canvas);
            // The two buttons are not stored in any array here; each holds the controller
            // reference itself.
            for (int i = 0; i < 2; i++)
            {
                Button button = B.Button("Roadie " + (i + 1), area);
                RoadieButton roadie = button.gameObject.AddComponent<RoadieButton>();
                // The tags are "Roadie 1 " and "Roadie 2 ", trailing space included.
                roadie.Tag = "Roadie " + (i + 1) + " ";
                roadie.TimerButton = button;
                roadie.RoadieController = roadies;
                roadie.TimerGuage = B.Image("Timer Gauge", roadie.gameObject);
                roadie.TimeValueLabelWindow = B.Image("Timer Window", roadie.gameObject, false);
                // The time label sits inside the timer window image's object.
                roadie.TimerValueLabel = B.Text("Time Left", roadie.TimeValueLabelWindow.gameObject);
                roadie.DoneIcon = B.Image("Done", roadie.gameObject, false);
            }
        }

        /// <summary>The reward slot prefab the errand and gauntlet reward panels instantiate.</summary>
        static MenuRewardInventorySlot RewardSlotPrefab()
        {
            // The cache is cleared by Create, so each Create builds a new prefab under its own
            // prefabs object.
            if (rewardSlot != null)
                return rewardSlot;
            // The chained assignment stores the new slot in both the cache and the local variable.
            MenuRewardInventorySlot slot = rewardSlot = B.Button("Reward Slot", prefabs).gameObject.AddComponent<MenuRewardInventorySlot>();
            slot.Button = slot.GetComponent<Button>();
            SlotParts(slot);
            return slot;
        }

        static MenuRewardInventorySlot rewardSlot;
    }
}
